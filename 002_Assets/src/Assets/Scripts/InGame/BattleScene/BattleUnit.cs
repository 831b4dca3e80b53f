/*
 * Holds one combat participant's live stats on top of its unit data: hit points clamped to the
 * buffed maximum, death state, speeds and skill effects. Stats read through properties add
 * GetBuffValue, which totals every entry for that field in additionalAttrValues across all effect
 * types. Those entries come from AddEffectValue, which sums skill and other values and keeps the
 * larger-magnitude equipment value. Separately, buffs files each Buff by effect type, hook name
 * and effect group id. RunBuffEffect and ClearTurnOverBuff walk one hook's buffs, and
 * RemoveEffectValue drops a group's skill buffs and skill values together. AddEquipmentValues
 * turns the three equipment slots' effect codes into long-lived equipment buffs.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Pelsaza.Battle
{
	public class BattleUnit
	{
		DataUnitBase unitData;

		public bool isDead = false;

		private int _critical = 0;
		public int attack_damage = 0;
		public int resistances = 0;
		private Effect[] _skillEffects;
		private Effect[] _leaderSkillEffects;

		[JsonIgnore]
		public UnitController unitController;

		/// <summary>
		/// Multiplies attack in GetAttackDamage; 1.0 leaves it unchanged.
		/// </summary>
		public float attackDamageBonus = 1.0f;

		/// <summary>
		/// Fraction of maxHp that GetBonusHealPoint returns.
		/// </summary>
		public float healBonus = 1.0f;

		public Dictionary<string, int> regisistance = new Dictionary<string, int>();
		public Dictionary<string, string> statusCodes = new Dictionary<string, string>();
		/// <summary>
		/// Keyed by effect type, then hook name (before_attack, immediately, after_attack,
		/// turn_end), then effect group id; a new buff with the same group id replaces the old one.
		/// </summary>
		public Dictionary<Effect.EffectType, Dictionary<string, Dictionary<string, Buff>>> buffs = new Dictionary<Effect.EffectType, Dictionary<string, Dictionary<string, Buff>>>();
		/// <summary>
		/// Keyed by effect type, then target field name (for example attack or resistances), then
		/// id; GetBuffValue and GetResistanceValue total these values.
		/// </summary>
		public Dictionary<Effect.EffectType, Dictionary<string, Dictionary<string, object>>> additionalAttrValues = new Dictionary<Effect.EffectType, Dictionary<string, Dictionary<string, object>>>();

		/// <summary>
		/// -1 means not yet set; the speed getters then fill these from speed on first read.
		/// </summary>
		private int _attack_speed = -1;
		private int _defense_speed = -1;
		private int _move_speed = -1;

		// 効果の発動中に確定を待つ値（効果の最後の発動で反映される）
		public int tempHp;
		public int hpFlower;
		public int tempHpFlower;
		public int mpFlower;
		public int tempMpFlower;

		// 対戦の記録でのこのユニットの状態
		[JsonIgnore]
		public DataBattlePvp.MemberStatus item;



		public BattleUnit(DataUnitBase uData, UnitController uCtrl)
		{
			this.unitData = uData;
			this.unitController = uCtrl;
			// tempHp starts from the data's current hp.
			this.tempHp = uData.hp;
		}
		
		public int is_dead {
			get {
				// Exposes the death flag as 1 or 0, for example for serialized battle records.
				return this.isDead ? 1 : 0;
			}
			set {
				// Only 1 means dead; any other value revives, and for player units reviving also
				// plays the revive view and refreshes the status icons.
				this.isDead = value == 1 ? true : false;

				if (!this.isDead && unitController is PlayerUnitController) {
					var sView = (unitController.unitView as PlayerUnitView);
					sView.ProxyReviveAction();
					sView.statusView.DisplayStatusIcons();
				}
			}
		}

		public int critical {
			get {
				return _critical + GetBuffValue("critical");
			}
			set {
				_critical = value;
			}
		}



		public string unitId {
			get {
				return unitData.unit_id;
			}
		}

		public string memberUnitId {
			get {
				return unitData.member_unit_id;
			}
		}

		public int hp {
			get {
				return this.unitData.hp;
			}
			set {
				this.unitData.hp = value;
				// Clamps to the range 0 to maxHp, where maxHp includes buffs: with maxHp 500,
				// setting 620 stores 500, and setting -30 stores 0 and marks the unit dead. The
				// setter never clears isDead, and tempHp is synced to the stored value.
				if (this.unitData.hp <= 0) {
					this.unitData.hp = 0;
					this.isDead = true;
				} else if (this.unitData.hp > maxHp) {
					this.unitData.hp = maxHp;
				}
				this.tempHp = this.unitData.hp;
			}
		}

		public int max_hp {
			get {
				// Unlike maxHp, this leaves out max_hp buffs.
				return unitData.calculatedMaxHP;
			}
		}

		public int maxHp {
			get {
				return unitData.calculatedMaxHP + GetBuffValue("max_hp");
			}
		}

		public int skillTurn {
			get {
				// An empty rate gives 0. Otherwise the text must parse as an integer, and values
				// below 1 become 1, so "0" gives 1.
				if (string.IsNullOrEmpty(unitData.skill_turnover_rate)) {
					return 0;
				}
				var turn = int.Parse(unitData.skill_turnover_rate);
				if (turn < 1) {
					turn = 1;
				}
				return turn;
			}
		}

		public int attack {
			get {
				return unitData.calculatedAttack + GetBuffValue("attack");
			}
			// The setter writes the raw data field, while the getter reads the calculated value
			// plus buffs, so reading back need not return the value set. The same applies to
			// defense and speed.
			set {
				this.unitData.attack = value;
			}
		}

		public int elementType {
			get {
				return unitData.element_type;
			}
		}

		public int element {
			get {
				return unitData.element_type;
			}
		}

		public int defense {
			get {
				return unitData.calculatedDefense + GetBuffValue("defense");
			}
			set {
				this.unitData.defense = value;
			}
		}

		public int speed {
			get {
				return unitData.calculatedSpeed + GetBuffValue("speed");
			}
			set {
				this.unitData.speed = value;
			}
		}

		public int level {
			get {
				return this.unitData.unit_level;
			}
		}

		public int creator {
			get {
				return this.unitData.creator_id;
			}
		}

		public int attack_speed {
			get {
				if (this._attack_speed == -1) {
					// Assigns through the setter; defense_speed and move_speed assign the field
					// directly, with the same effect.
					this.attack_speed = this.speed;
				}
				return this._attack_speed + GetBuffValue("attack_speed");
			}
			set {
				this._attack_speed = value;
			}
		}

		public int defense_speed {
			get {
				if (this._defense_speed == -1) {
					this._defense_speed = this.speed;
				}
				return this._defense_speed + GetBuffValue("defense_speed");
			}
			set {
				this._defense_speed = value;
			}
		}

		public int move_speed {
			get {
				if (this._move_speed == -1) {
					this._move_speed = this.speed;
				}
				return this._move_speed + GetBuffValue("move_speed");
			}
			set {
				this._move_speed = value;
			}
		}

		public Effect[] skillEffects {
			get {
				// Built once, from copies of the listed effects with the skill level's bonus
				// applied; codes missing from CommData.EffectList are logged and leave a null slot
				// in the array.
				if (this._skillEffects == null) {
					if (this.unitData.skill_effect_codes != null) {
						this._skillEffects = new Effect[this.unitData.skill_effect_codes.Length];
						for (var i = 0; i < this.unitData.skill_effect_codes.Length; i += 1) {
							var code = this.unitData.skill_effect_codes[i];

							if (!CommData.EffectList.ContainsKey(code)) {
								Debug.LogWarning("Missing effect: " + code);
								continue;
							}

							this._skillEffects[i] = CommData.EffectList[code].GetCopy();
							this._skillEffects[i].effectData.CalculateLevelBonus(int.Parse(skillLevel));
						}
					}
				}
				return this._skillEffects;
			}
		}

		public Effect[] leaderSkillEffects {
			get {
				// Built like skillEffects but without a level bonus; null slots are likewise
				// possible.
				if (this._leaderSkillEffects == null) {
					if (this.unitData.leader_skill_effect_codes != null) {
						this._leaderSkillEffects = new Effect[this.unitData.leader_skill_effect_codes.Length];
						for (var i = 0; i < this.unitData.leader_skill_effect_codes.Length; i += 1) {
							var code = this.unitData.leader_skill_effect_codes[i];

							if (!CommData.EffectList.ContainsKey(code)) {
								Debug.LogWarning("Missing effect: " + code);
								continue;
							}

							this._leaderSkillEffects[i] = CommData.EffectList[code].GetCopy();
						}
					}
				}
				return this._leaderSkillEffects;
			}
		}

		public bool isImpedeAttack {
			get {
				// Any positive total for the field blocks the action; a negative buff cancels a
				// positive one.
				return GetBuffValue("impede_attack") > 0 ? true : false;
			}
		}

		public bool isImpedeSkill {
			get {
				return GetBuffValue("impede_skill") > 0 ? true : false;
			}
		}

		public bool isImpedeDrag {
			get {
				return GetBuffValue("impede_drag") > 0 ? true : false;
			}
		}

		public string skillName {
			get {
				return unitData.skill_name;
			}
		}

		public string skillLevel {
			get {
				return unitData.skill_level.ToString();
			}
		}

		public string skillDescription
		{ 
			get {
				return unitData.skill_description;
			}
		}

		
		/// <summary>
		/// Resets only skill-type buffs and skill values; equipment entries survive.
		/// </summary>
		public void ResetBuffs() {
			this.buffs[Effect.EffectType.Skill] = new Dictionary<string, Dictionary<string, Buff>>(){
				{"before_attack",new Dictionary<string, Buff>()},
				{"immediately",new Dictionary<string, Buff>()},
				{"after_attack",new Dictionary<string, Buff>()},
				{"turn_end",new Dictionary<string, Buff>()}
			};
			
			this.additionalAttrValues[Effect.EffectType.Skill] = new Dictionary<string, Dictionary<string, object>>();
		}

		// 通常攻撃のダメージ。属性の相性でダメージの種類が決まる
		public int GetAttackDamage(BattleUnit target, out DamageType damageType) {
			return VELNELIX.FORMULA.calc_damage(this.attack * this.attackDamageBonus, this.attack_damage, this.elementType, target.elementType, target.defense, false, out damageType);
		}

		/// <summary>
		/// Rounds down: maxHp 500 and healBonus 0.15 give 75.
		/// </summary>
		public int GetBonusHealPoint() {
			var point = Mathf.FloorToInt(maxHp * healBonus);
			return point;
		}

		private int GetBuffValue(string field) {
			var val = 0;
			// Example: a skill entry of 5 and an equipment entry of 3 for critical total 8. Every
			// stored value must be a boxed int, or the cast throws.
			foreach (var skillOrLeaderTypes in this.additionalAttrValues.Values) {
				if (!skillOrLeaderTypes.ContainsKey(field)) {
					continue;
				}
				foreach (var buffValue in skillOrLeaderTypes[field].Values) {
					val += (int) buffValue;
				}
			}
			return val;
		}

		public int GetResistanceValue(string effectGroupCode) {
			var val = 0;
			foreach (var skillOrLeaderTypes in this.additionalAttrValues.Values) {
				if (!skillOrLeaderTypes.ContainsKey("resistances")) {
					continue;
				}
				if (skillOrLeaderTypes["resistances"].ContainsKey(effectGroupCode)) {
					// Values are parsed from their string form, so they need only print as an
					// integer; values under the same group code from every effect type are added.
					val += int.Parse(skillOrLeaderTypes["resistances"][effectGroupCode].ToString());
				}
			}
			return val;
		}
		


		// Buff Section

		public Buff AddBuff(EffectDataHandler effectHandler, int turn = 0) 
		{
			var effect = effectHandler.effect;

			var category = string.IsNullOrEmpty(effect.effectData.hook) ?
				"turn_end" : effect.effectData.hook;

			var buff = new Buff();
			buff.SetEffectHandler(effectHandler);
			// turn is set only when positive; otherwise the Buff keeps its own default.
			if (turn > 0) {
				buff.turn = turn;
			}

			if (!this.buffs.ContainsKey(effect.effectType)) {
				this.buffs[effect.effectType] = new Dictionary<string, Dictionary<string, Buff>>(){
					{"before_attack",new Dictionary<string, Buff>()},
					{"immediately",new Dictionary<string, Buff>()},
					{"after_attack",new Dictionary<string, Buff>()},
					{"turn_end",new Dictionary<string, Buff>()}
				};
			}

			Debug.Log("added buff for hook: " + category);
			this.buffs[effect.effectType][category][effectHandler.effect.effect_group_id] = buff;
			return buff;
		}

		private void RemoveBuff(string effectGroupId)
		{
			if (!this.buffs.ContainsKey(Effect.EffectType.Skill)) {
				return;
			}
			foreach (var b in this.buffs[Effect.EffectType.Skill].Values)
			{
				if (b.ContainsKey(effectGroupId))
				{
					b.Remove(effectGroupId);
				}
			}
		}

		public void RunBuffEffect(string hook) 
		{
			foreach (var effectType in this.buffs.Values) 
			{
				if (!effectType.ContainsKey(hook))
				{
					Debug.LogWarning("Could not find trigger timing for: " + hook);
					continue;
				}

				var list = new Dictionary<string, Buff>(effectType[hook]);
				foreach (var buff in list.Values)
				{
					buff.Count(false);
				}
			}
		}

		public void ClearTurnOverBuff(string hook) 
		{
			if (!this.buffs.ContainsKey(Effect.EffectType.Skill) ||
				!this.buffs[Effect.EffectType.Skill].ContainsKey(hook)) 
			{
				Debug.LogWarning("Could not find trigger timing for: " + hook);
				return;
			}
			
			var list = new Dictionary<string, Buff>(this.buffs[Effect.EffectType.Skill][hook]);
			foreach (var buff in list.Values) 
			{
				buff.ClearTurnOverBuff();
			}
		}

		public void AddEffectValue(Effect effect, object val) 
		{
			if (!this.additionalAttrValues.ContainsKey(effect.effectType)) 
			{
				this.additionalAttrValues[effect.effectType] = new Dictionary<string, Dictionary<string, object>>();
			}
			if (!this.additionalAttrValues[effect.effectType].ContainsKey(effect.effectData.to_field)) 
			{
				this.additionalAttrValues[effect.effectType][effect.effectData.to_field] = new Dictionary<string, object>();
			}

			var id = effect.effect_group_id;
			// Resistances are keyed by effect group code, which GetResistanceValue looks up, and
			// not by effect group id.
			if (effect.effectData.to_field == "resistances")
			{
				id = effect.effectData.effect_group;
			}

			
			if (!this.additionalAttrValues[effect.effectType][effect.effectData.to_field].ContainsKey(id)) 
			{
				this.additionalAttrValues[effect.effectType][effect.effectData.to_field].Add(id, val);
			} 
			else 
			{
				// For equipment, the value of larger magnitude wins, with ties going to the new
				// one: stored -10 and new 5 keep -10. For other types the values add up: -10 and 5
				// give -5.
				if (effect.effectType == Effect.EffectType.Equipment)
				{
					if (Mathf.Abs((int) this.additionalAttrValues[effect.effectType][effect.effectData.to_field][id]) <= Mathf.Abs((int) val)) 
					{
						this.additionalAttrValues[effect.effectType][effect.effectData.to_field][id] = val;
					}
				}
				else
				{
					var orgValue = (int) this.additionalAttrValues[effect.effectType][effect.effectData.to_field][id];
					this.additionalAttrValues[effect.effectType][effect.effectData.to_field][id] = orgValue + (int) val;
				}
			}

			if (!string.IsNullOrEmpty(effect.status_icon_code) && this.unitController.unitView.statusView != null)
			{
				this.unitController.unitView.statusView.AddStatus(effect);
			}
		}

		public void RemoveEffectValue(string effectGroupId)
		{
			// Assumes a status view exists, unlike AddEffectValue, which checks for one.
			this.unitController.unitView.statusView.RemoveStatus(effectGroupId);
			this.RemoveBuff(effectGroupId);

			Debug.Log("Buff.Count: RemoveEffectValue : " + effectGroupId);

			// Only skill-type values are removed, so equipment values with the same id stay in
			// place.
			if (!this.additionalAttrValues.ContainsKey(Effect.EffectType.Skill)) {
				return;
			}
			foreach (var b in this.additionalAttrValues[Effect.EffectType.Skill].Values)
			{
				if (b.ContainsKey(effectGroupId))
				{
					b.Remove(effectGroupId);
				}
			}
		}

		public void AddEquipmentValues()
		{
			// Each slot is handled on its own; a slot whose equipment data is null is skipped.
			var weapon = this.unitData.GetEquipmentData("weapon", this.unitData.weapon_code);
			var armor = this.unitData.GetEquipmentData("armor", this.unitData.armor_code);
			var accessory = this.unitData.GetEquipmentData("accessory", this.unitData.accessory_code);

			if (weapon != null)
			{
				var effectCodes = weapon.effect_codes;
				this.AddEquipmentBuff(effectCodes, this.unitData.weapon_code);
			}
			if (armor != null)
			{
				var effectCodes = armor.effect_codes;
				this.AddEquipmentBuff(effectCodes, this.unitData.armor_code);
			}
			if (accessory != null)
			{
				var effectCodes = accessory.effect_codes;
				this.AddEquipmentBuff(effectCodes, this.unitData.accessory_code);
			}
		}

		private void AddEquipmentBuff(string[] effects, string equipmentCode) 
		{
			if (effects == null || effects.Length == 0)
			{
				// A slot with a code but no effects is logged; an empty slot is silently ignored.
				if (!string.IsNullOrEmpty(equipmentCode))
				{
					var text = "Can not find effect data from " + equipmentCode;
					UnityEngine.Debug.LogWarning(text);
				}
				return;
			}

			foreach(var effectId in effects) 
			{
				Debug.Log("added effectCode: " + effectId);
				if (!CommData.EffectList.ContainsKey(effectId))
				{
					continue;
				}
				var e = CommData.EffectList[effectId].GetCopy();
				// The suffix keeps equipment entries apart from skill entries of the same group,
				// so removing a skill effect by id leaves the equipment copy untouched.
				e.effect_group_id += "_equipment";

				if (e.effectData.effectDataTypeName == "effect_proc")
				{
					// effect_proc effects are marked stackable and are not counted here.
					e.effectData.is_stack = 1;
				}
				var eHandler = EffectDataHandlerFactory.Generate(e);
				eHandler.effect.effectType = Effect.EffectType.Equipment;
				eHandler.attacker = this.unitController;
				eHandler.target = this.unitController;
				// Registered for 999 turns.
				var buff = AddBuff(eHandler, 999);

				// Counting once now applies the value straight away; hp effects and proc effects
				// wait for their hook.
				if (eHandler.effect.effectData.to_field != "hp" && e.effectData.effectDataTypeName != "effect_proc")
				{
					buff.Count(false);
				}
			}
		}

    }
}
