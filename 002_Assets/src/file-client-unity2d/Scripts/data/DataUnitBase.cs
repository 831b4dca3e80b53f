/*
 * Extends the unit record with master stats, skill and evolution data, plus derived read-only
 * values marked JsonIgnore so they are not serialized. Stat getters copy a raw stat into a shared
 * CalculateUnitData and let UnitFormula scale it by level, rarity and growth type unless
 * isCalculatedData is set. The calculated variants then add flat bonuses from equipmentsMeValue
 * and a percentage from equipmentsPassiveValue, which CalculateTotalEquipmentValue fills. Name and
 * description getters look codes up in CommData tables and fall back to a localized placeholder,
 * an empty string or the raw name. Skill experience getters turn cumulative skill_exp into
 * progress within the current level.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using static VELNELIX;

[System.Serializable]
public class DataUnitBase : DataUnitLite {
	// unit lang
	public string unit_name;

	/// <summary>
	/// ユニットレベルの最大値
	/// </summary>
	public int max_unit_level;

	/// <summary>
	/// 基礎経験値
	/// </summary>
	public int base_unit_exp;

	/// <summary>
	/// HP
	/// </summary>
	public int hp;

	/// <summary>
	/// HPの最大値
	/// </summary>
	public int max_hp;

	/// <summary>
	/// 物理力
	/// </summary>
	public int attack;

	/// <summary>
	/// 防御力
	/// </summary>
	public int defense;

	/// <summary>
	/// スピード
	/// </summary>
	public int speed;

	/// <summary>
	/// 作成者ID
	/// </summary>
	public int creator_id;

	/// <summary>
	/// 作成者名
	/// </summary>
	public string creator_name;

	/// <summary>
	/// 進化補助
	/// </summary>
	public int has_evolution_support;

	/// <summary>
	/// メンバーID
	/// </summary>
	public string member_id;

	/// <summary>
	/// スキルレベル
	/// </summary>
	public int skill_level;

	/// <summary>
	/// スキルの発動ターン
	/// </summary>
	public int skill_run_turn;

	/// <summary>
	/// 基礎スキル経験値
	/// </summary>
	public int base_skill_exp;

	public int title_id;

	public string title_name;

	/// <summary>
	/// 合成時の価格.
	/// </summary>
	public int selling_price;

	/// <summary>
	/// 基礎合成時の価値.
	/// </summary>
	public int base_selling_price ;

	/// <summary>
	/// マテリアルになるのに必要なユニット数.
	/// </summary>
	public int size;
	
	/// <summary>
	/// material_count.
	/// </summary>
	public int material_count;

	/// <summary>
	/// リーダースキルプールのコード.
	/// </summary>
	public string leader_skill_pool_code;

	/// <summary>
	/// スキルプールのコード.
	/// </summary>
	public string skill_pool_code;
	
	/// <summary>
	/// リーダースキルプール.
	/// </summary>
	public LeaderSkillPool leader_skill_pool;
	
	/// <summary>
	/// スキルプール.
	/// </summary>
	public SkillPool skill_pool;

	public string is_friend = "0"; //SkillData.cs で DataSkillLabelInfo と同じように参照して is_friend = "1" で比較しているので初期化しておきます

	public string evolution_tree_group_code;

	public string evolution_tree_code;
	/// <summary>
	/// 合成スキル経験値.
	/// </summary>
	public int base_combine_skill_exp;
	
	/// <summary>
	/// 合成ユニット経験値.
	/// </summary>
	public int base_combine_unit_exp;
	
	public string is_enemy;
	
	public string is_released;

	public int has_voice;

	public string voice_code;

	/// <summary>
	/// 進化情報.
	/// </summary>
	public EvolutionTree evolution_tree;

	/// <summary>
	/// スキルとユニットウィンドウ表示用のスキルデータ.
	/// </summary>
	public string[] skill_effect_codes;

	/// <summary>
	/// スキルとユニットウィンドウ表示用のスキルデータ.
	/// </summary>
	public string[] leader_skill_effect_codes;

	/// <summary>
	/// 進化の情報.
	/// </summary>
	public Evolution evolution;


	public class SkillPool
	{
		/// <summary>
		/// プールの言語名.
		/// </summary>
		public string name;
		
		/// <summary>
		/// スキルコードのリスト.
		/// </summary>
		public string[] list;
	}

	public class LeaderSkillPool
	{
		/// <summary>
		/// プールの言語名.
		/// </summary>
		public string name;
		
		/// <summary>
		/// スキルコードのリスト.
		/// </summary>
		public string[] list;
	}

	/// <summary>
	/// requirement starts as an empty list, so a reply lacking it leaves it empty rather than null.
	/// </summary>
	[System.Serializable]
	public class Evolution
	{
		/// <summary>
		/// 進化後のユニットID.
		/// </summary>
		public string evolution_to;
		
		/// <summary>
		/// 進化条件
		/// ベースはユニットIDだが条件によっては材料IDになることもある
		/// </summary>
		public List<string> requirement = new List<string>();
	}

	[System.Serializable]
	public class EvolutionTree
	{
		public string max_rarity;
	}

	public bool inParty;
	/// <summary>
	/// When true, the raw stat fields are treated as final and every stat getter skips UnitFormula.
	/// </summary>
	public bool isCalculatedData;
	[Newtonsoft.Json.JsonIgnore]
	//HPバーのサイズを計算するためにtrans情報を保持する子ユニットページからのみEditorで呼んでます
	public GameObject gameObject;

	[Newtonsoft.Json.JsonIgnore]
	public string unit_name_lang {
		// Prefers the name in CommData.MasterUnitFriendly keyed by unit_id, falling back to this
		// record's unit_name when the table is absent or lacks the ID.
		get {
			if (CommData.MasterUnitFriendly != null 
				&& CommData.MasterUnitFriendly.unitItems.ContainsKey(unit_id)) {
				return CommData.MasterUnitFriendly.unitItems[unit_id].unit_name;
			}
			return unit_name;
		}
	}

	[Newtonsoft.Json.JsonIgnore]
	public string leader_skill_name {
		get {
			
			// Falls back to the localized skill_name_nothing text when the table is unloaded, the
			// code is null, or the code is unknown.
			if (CommData.LeaderSkillLabelInfoList != null && leader_skill_code != null 
				&& CommData.LeaderSkillLabelInfoList.item.info.ContainsKey(leader_skill_code)) {
				return CommData.LeaderSkillLabelInfoList.item.info[leader_skill_code].name;
			}
			return Localization.instance.Get("skill_name_nothing");
		}
	}

	[Newtonsoft.Json.JsonIgnore]
	public string leader_skill_description {
		get {
			
			if (CommData.LeaderSkillLabelInfoList != null && leader_skill_code != null 
				&& CommData.LeaderSkillLabelInfoList.item.info.ContainsKey(leader_skill_code)) {
				return CommData.LeaderSkillLabelInfoList.item.info[leader_skill_code].description;
			}
			return string.Empty;
		}
	}

	[Newtonsoft.Json.JsonIgnore]
	public string skill_name {
		get {
			
			// Unlike the leader skill lookup, an empty skill_code here also counts as having no
			// skill.
			if (CommData.SkillList != null && !string.IsNullOrEmpty(skill_code) 
				&& CommData.SkillList.item.info.ContainsKey(skill_code)) {
				return CommData.SkillList.item.info[skill_code].name;
			}
			return Localization.instance.Get("skill_name_nothing");
		}
	}

	[Newtonsoft.Json.JsonIgnore]
	public string skill_description {
		get {
			
			if (CommData.SkillList != null && !string.IsNullOrEmpty(skill_code) 
				&& CommData.SkillList.item.info.ContainsKey(skill_code)) {
				return CommData.SkillList.item.info[skill_code].description;
			}
			return string.Empty;
		}
	}


	/// <summary>
	/// One instance per unit, reused by every stat getter. Each getter first reloads its own stat
	/// from the raw field, and UnitFormula then writes the result back into this object, so
	/// repeated reads start again from the raw value.
	/// </summary>
	[Newtonsoft.Json.JsonIgnore]
	private CalculateUnitData calUnitData = new CalculateUnitData ();

	[Newtonsoft.Json.JsonIgnore]
	public int calculatedMaxHP {
		get {
			calUnitData.max_hp = max_hp;
			if(!isCalculatedData){
				UnitFormula.GetCalculatedUnitAbility(calUnitData, unit_level, rarity, unit_growth_type);
			}
			int o = (int)calUnitData.max_hp + equipmentsMeValue.hp_max_up;
			// The percentage applies after the flat bonus. E.g. a scaled max HP of 1000, a flat
			// hp_max_up of 50 and a passive of 10 give 1050 + floor(105.0) = 1155.
			o += UnityEngine.Mathf.FloorToInt(o * (equipmentsPassiveValue.hp_max_up / 100f));
			return o;
		}
	}

	/// <summary>
	/// Same scaling as calculatedMaxHP, but with no equipment bonus.
	/// </summary>
	[Newtonsoft.Json.JsonIgnore]
	public int baseHP {
		get {
			calUnitData.max_hp = max_hp;
			if(!isCalculatedData){
				UnitFormula.GetCalculatedUnitAbility(calUnitData, unit_level, rarity, unit_growth_type);
			}
			return (int)calUnitData.max_hp;
		}
	}

	[Newtonsoft.Json.JsonIgnore]
	public int calculatedAttack {
		get {
			calUnitData.attack = attack;
			if(!isCalculatedData){
				UnitFormula.GetCalculatedUnitAbility(calUnitData, unit_level, rarity, unit_growth_type);
			}

			int o = (int)calUnitData.attack + equipmentsMeValue.attack_up;
			// E.g. a scaled attack of 200, a flat bonus of 30 and a passive of 15 give 230 +
			// floor(34.5) = 264.
			o += UnityEngine.Mathf.FloorToInt(o * (equipmentsPassiveValue.attack_up / 100f));
			return o;
		}
	}

	/// <summary>
	/// Same scaling as calculatedAttack, but with no equipment bonus.
	/// </summary>
	[Newtonsoft.Json.JsonIgnore]
	public int baseAttack {
		get {
			calUnitData.attack = attack;
			if(!isCalculatedData){
				UnitFormula.GetCalculatedUnitAbility(calUnitData, unit_level, rarity, unit_growth_type);
			}

			return (int)calUnitData.attack;
		}
	}

	[Newtonsoft.Json.JsonIgnore]
	public int calculatedDefense {
		get {
			calUnitData.defense = defense;
			if(!isCalculatedData){
				UnitFormula.GetCalculatedUnitAbility(calUnitData, unit_level, rarity, unit_growth_type);
			}
			// Defense and speed follow the same flat-then-percentage order as HP and attack.
			int o = (int)calUnitData.defense + equipmentsMeValue.defense_up;
			o += UnityEngine.Mathf.FloorToInt(o * (equipmentsPassiveValue.defense_up / 100f));
			return o;
		}
	}

	[Newtonsoft.Json.JsonIgnore]
	public int baseDefense {
		get {
			calUnitData.defense = defense;
			if(!isCalculatedData){
				UnitFormula.GetCalculatedUnitAbility(calUnitData, unit_level, rarity, unit_growth_type);
			}

			return (int)calUnitData.defense;
		}
	}

	[Newtonsoft.Json.JsonIgnore]
	public int calculatedSpeed {
		get {
			calUnitData.speed = speed;
			if(!isCalculatedData){
				UnitFormula.GetCalculatedUnitAbility(calUnitData, unit_level, rarity, unit_growth_type);
			}

			int o = (int)calUnitData.speed + equipmentsMeValue.speed_up;
			o += UnityEngine.Mathf.FloorToInt(o * (equipmentsPassiveValue.speed_up / 100f));
			return o;
		}
	}

	[Newtonsoft.Json.JsonIgnore]
	public int baseSpeed {
		get {
			calUnitData.speed = speed;
			if(!isCalculatedData){
				UnitFormula.GetCalculatedUnitAbility(calUnitData, unit_level, rarity, unit_growth_type);
			}
			return (int)calUnitData.speed;
		}
	}

	/// <summary>
	/// ユニットレベルが最大値か
	/// </summary>
	[Newtonsoft.Json.JsonIgnore]
	public bool isLevelMax{
		get{
			// Uses >=, so a level above the cap still counts as max.
			return unit_level >= max_unit_level;
		}
	}

	/// <summary>
	/// スキルレベルが最大値か
	/// </summary>
	[Newtonsoft.Json.JsonIgnore]
	public bool isSkillLevelMax
	{
		get{
			return skill_level >= skill_max_level;
		}
	}

	/// <summary>
	/// マテリアルか
	/// </summary>
	[Newtonsoft.Json.JsonIgnore]
	public bool isMaterial{
		get{
			// The flag arrives as text, and only exactly "1" counts, so null or "0" give false.
			return is_material == "1";
		}
	}
	[Newtonsoft.Json.JsonIgnore]
	public bool isEqptEquipped {
		get{
			// A non-empty ID in any one of the weapon, armor or accessory slots, as judged by
			// CommTools.IsIdEmpty, counts as equipped.
			return !CommTools.IsIdEmpty(member_weapon_id) || !CommTools.IsIdEmpty(member_armor_id) || !CommTools.IsIdEmpty(member_accessory_id);
		}
	}
	[Newtonsoft.Json.JsonIgnore]
	public bool isOnProtect {
		get {
			return  this.on_protect == "1"; // 保護状態かどうか
		}
	}

	
	/// <summary>
	/// ＭＡＸ レアリティ
	/// </summary>
	[Newtonsoft.Json.JsonIgnore]
	public int maxRarity {
		get{
			// A null tree, empty text, or a parsed value of 0 or less all give 1, while "5" gives
			// 5; non-numeric text makes int.Parse throw.
			if( evolution_tree == null 
				|| string.IsNullOrEmpty( evolution_tree.max_rarity) ||int.Parse( evolution_tree.max_rarity) <= 0 )
			{
				return 1;
			}
			return int.Parse( evolution_tree.max_rarity);
		}
	}

	[Newtonsoft.Json.JsonIgnore]
	public string growth_name {
		get{
			return Constants.GrowthTypeExtension.ToGrowthName(unit_growth_type);
		}
	}

	[Newtonsoft.Json.JsonIgnore]
	public string evolution_after_skill_name{
		get{
			// Missing takeover info is passed on as an empty code.
			if(takeover_info == null){
				return Constants.TakeOverExtension.ToSkillName(string.Empty);
			}
			return Constants.TakeOverExtension.ToSkillName(takeover_info.skill_code);
		}
	}
	
	[Newtonsoft.Json.JsonIgnore]
	public string evolution_after_leader_skill_name{
		get{
			if(takeover_info == null){
				return Constants.TakeOverExtension.ToSkillName(string.Empty);
			}
			return Constants.TakeOverExtension.ToLeaderSkillName(takeover_info.leader_skill_code);
		}
	}

	/// <summary>
	/// 現在レベルインジゲーターのバーの位置.
	/// </summary>
	[Newtonsoft.Json.JsonIgnore]
	public float current_skill_level_slider_value
	{
		get{
			float normal = 0;
			// Fraction of the current level's span already earned, e.g. 30 of 120 gives 0.25.
			normal = (float)current_skill_exp / (float)current_skill_exp_at;
			return normal;
		}
	}
	
	/// <summary>
	/// 現在のスキルレベル経験値.
	/// </summary>
	[Newtonsoft.Json.JsonIgnore]
	public int current_skill_exp
	{
		get{
			// At level 1 the base is 0, so all of skill_exp counts. Higher up, the current level's
			// cumulative threshold is subtracted, e.g. 450 minus a threshold of 400 gives 50.
			int lebelbase_exp = 0;
			if( skill_level > 1 )
			{
				lebelbase_exp = (int)VELNELIX.FORMULA.culc_skill_exp_from_level(skill_level, rarity);
			}
			
			return skill_exp - lebelbase_exp;
		}
	}

	/// <summary>
	/// 次のレベルまでに必要な経験値.
	/// </summary>
	[Newtonsoft.Json.JsonIgnore]
	public int current_skill_exp_at
	{
		get
		{
			// Span of the current level, as the next level's threshold minus the current one, with
			// level 1 starting at 0; e.g. thresholds of 400 and 520 give 120.
			int currentLevel = (int)VELNELIX.FORMULA.culc_skill_exp_from_level( skill_level + 1, rarity );
			int lastLevel = 0;
			if( skill_level > 1 )
			{
				lastLevel = (int)VELNELIX.FORMULA.culc_skill_exp_from_level(skill_level, rarity);
			}
			
			return currentLevel - lastLevel;			
		}
	}
	
	[Newtonsoft.Json.JsonIgnore]
	public int current_skill_turnover_rate
	{
		get
		{
			int i = 0;
			// The rate arrives as text, and null or non-numeric text gives 0.
			if( int.TryParse( skill_turnover_rate , out i ))
			{
				return i;
			}
			return 0;
		}
	}
}

/// <summary>
/// Scratch holder for the four stats in double form, filled and read back by the stat getters,
/// which truncate the result with an int cast.
/// </summary>
public class CalculateUnitData{
	public double max_hp;
	public double attack;
	public double speed;
	public double defense;
	
}
