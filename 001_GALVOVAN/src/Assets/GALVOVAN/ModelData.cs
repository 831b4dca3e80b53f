/*
 * Holds the game's shared constants and static helpers: scene names, PlayerPrefs keys, language
 * codes, and the FORMULA arithmetic for costs, experience, damage, stamina and tickets. Session
 * state lives in static fields of GAME and its nested classes, and several GAME properties read
 * and write PlayerPrefs directly. The level and experience pairs in FORMULA are written as
 * inverses of each other. The Calc*Exp helpers build on culc_exp_from_level and
 * culc_skill_exp_from_level, so a change to one curve has to be matched in its partner. Time-based
 * counts parse a stored timestamp string and compare it with DateTime.Now.
 */
using UnityEngine;
using System;

public static class VELNELIX
{
	#region animation
	public class ANIMATION {
		public const string SCENE_SLIDE_LEFT = "content_slide_left";
		public const string SCENE_SLIDE_RIGHT = "content_slide_right";
		public const string SCENE_SLIDE_UP = "content_slide_up";
		public const string SCENE_SLIDE_DOWN = "content_slide_down";
	}
	#endregion

	#region GoogleAccount
	public class GoogleAccount
	{
		public static string Email = "app@studio.example";
		public static string Password = "YOUR_PASSWORD";
	}
	#endregion

	#region Localization
	public class Localization {
		/// <summary>
		/// {0} is a string.Format placeholder, so callers have to format this path before using it.
		/// </summary>
		public const string LocalizedTextPath = "Assets/MQ/Localization/{0}";
		public const string SpreadsheetKey = "YOUR_SPREADSHEET_KEY";
	}
	#endregion

	#region Fomula
	public class FORMULA
	{
		//チケット最大枚数
		private const int max_ticket_count = 3;

		//スタミナ最大枚数取得
		public static int calc_max_cost(int member_level) {
			// member_level is not used, so every level gets the same cap of 50.
			int cost = 50;
			return cost;
		}

		//強化時の消費ゴールド係数
		public static int calc_money_for_combine(int rarity, int unit_level, int count) {
			// Each level above 1 adds 50% and each rarity step above 1 adds 20% to a base of 100
			// per material; e.g. rarity 3, level 5, count 2 gives 100 × 3.0 × 1.4 × 2 = 840,
			// truncated toward zero by the int cast.
			return (int)((100)*(1.0f+(unit_level-1)/2.0f)*(1.0f+(rarity-1)/5.0f)*(count));
		}

		//進化時の消費ゴールド係数
		public static int calc_money_for_evolution(int rarity) {
			// Cost grows with the cube of rarity: rarity 3 gives 27 × 1000 = 27000.
			return Mathf.FloorToInt(Mathf.Pow (rarity, 3) * 1000);
		}

		//強化素材に使用した場合の売却価格
		public static int calc_unit_selling_price(int unit_level, int rarity, int basic_selling_price) {
			// Adds a bonus that grows with the square of levels gained: level 3, rarity 2, base
			// 100 gives coefficient 70 and level term 4, so 70 × 4 / 5 = 56 and a price of 156. At
			// level 1 the base price comes back unchanged.
			float coefficient = 50 + 10 * rarity;
			float level = Mathf.Pow((unit_level-1), 2);
			return basic_selling_price + Mathf.FloorToInt((coefficient * level) / 5);
		}

		//強化に使われる素材から得られる経験値
		public static int calc_unit_exp_for_base_combine(int base_combine_exp, int unit_level, int rarity) {
			// Same shape as calc_unit_selling_price with a larger coefficient: base 50, level 3,
			// rarity 2 gives 120 × 4 / 5 = 96, so 146.
			float coefficient = 100 + 10 * rarity;
			float level = Mathf.Pow((unit_level-1), 2);
			return base_combine_exp + Mathf.FloorToInt((coefficient * level) / 5);
		}

		//素材ユニットの特殊経験値状態の経験値
		public static int calc_unit_exp_bonus(int unit_exp) {
			// Multiplies by 1.5 and floors, so 101 gives 151.
			return Mathf.FloorToInt(unit_exp * 1.5f);
		}

		//強化に使われる素材から得られるスキル経験値
		public static int calc_skill_exp_for_base_combine(int skill_level, int base_skill_exp) {
			// Linear in skill level: base 40 at skill level 3 gives 120.
			return base_skill_exp * skill_level;
		}

		//基礎値に装備補正値を加味した値を計算
		public static int calc_equip_value_add(int baseValue, int equipmentsMeValue, int equipmentsPassiveValue) {
			// equipmentsPassiveValue acts as a percentage multiplier on the sum, not as an addend:
			// base 100, equipment 20, passive 150 gives 120 × 1.5 = 180, and a passive of 0 gives
			// 0.
			return Mathf.FloorToInt((baseValue + equipmentsMeValue) * (equipmentsPassiveValue / 100.0f));
		}

		/// <summary>
		/// Returns 1 for a critical hit and 0 otherwise, and hands back the roll through good_luck.
		/// </summary>
		public static int calc_is_critical_hit(int bonus, out int good_luck) {
			int rate = 1 + bonus;

			// The chance is capped at 66%. A bonus of 9 gives rate 10, a 10% chance, while a bonus
			// of -1 or lower never crits because the roll is at least 1.
			if(rate > 66)
				rate = 66;

			// Integer Random.Range excludes its upper bound, so the roll runs from 1 to 100
			// inclusive.
			good_luck = UnityEngine.Random.Range(1, 101);
			return (good_luck <= rate) ? 1 : 0;
		}

		//クリティカル時の攻撃値
		public static int calc_critical_hit_damage(int damage) {
			// Floors damage × 1.5, so 15 gives 22.
			return Mathf.FloorToInt(damage * 1.5f);
		}
		//属性の相性によるダメージの種類（攻撃側が有利なら抜群、防御側が有利ならいまひとつ）
		public static Pelsaza.Battle.DamageType calc_damage_type(int attacker_element, int target_element) {
			// The attack bonus is checked first, so if both bonus lookups are positive the result
			// is Strong.
			if (DataElement.getAttackBounusPoint(attacker_element, target_element) > 0)
				return Pelsaza.Battle.DamageType.Strong;
			if (DataElement.getDefenceBounusPoint(attacker_element, target_element) > 0)
				return Pelsaza.Battle.DamageType.Weak;
			return Pelsaza.Battle.DamageType.Normal;
		}

		//ダメージ：属性の相性で増減した値に追加分を足し、防御力の半分を引く（最低1）
		public static int calc_damage(float value, int bonus, int attacker_element, int target_element, int target_defense, bool ignore_defense, out Pelsaza.Battle.DamageType damage_type) {
			// The percentage rate starts at 100, is raised by the attacker's bonus and lowered by
			// the defender's. It uses the same two DataElement lookups as calc_damage_type, so the
			// amount and the reported type come from the same element pair.
			int rate = 100 + DataElement.getAttackBounusPoint(attacker_element, target_element) - DataElement.getDefenceBounusPoint(attacker_element, target_element);
			damage_type = calc_damage_type(attacker_element, target_element);
			// Example: value 200, rate 120, bonus 10 gives 240 + 10 = 250. A defense of 55 then
			// removes 55 / 2 = 27 by integer division, leaving 223.
			int damage = Mathf.FloorToInt(value * rate / 100f) + bonus;
			if (!ignore_defense)
				damage -= target_defense / 2;
			// Damage never drops below 1, even when defense outweighs the attack.
			return Mathf.Max(damage, 1);
		}

		//スキルレベルによる補正値
		public static int calc_skill_level_bonus(int value, int skillLevel, float coefficient = 0.0f) {
			// Each level above 1 adds coefficient times value: value 100, level 3, coefficient 0.1
			// gives 120. With the default coefficient of 0 the value comes back unchanged.
			return Mathf.FloorToInt(value * (1.0f + (skillLevel-1) * coefficient));
		}

		//ユーザーレベルから経験値算出
		public static long culc_exp_member_from_level(int member_lv) {
			// Levels 1 and below need 0. From level 2 on, the total is (level + 1) cubed, so level
			// 2 needs 27 and level 4 needs 125.
			long exp = 0;
			if(member_lv > 1) {
				//次のレベルに必要な経験値になる
				exp = (long)Mathf.Pow((member_lv+1), 3);
			}
			return exp;
		}
		//ユーザー経験値からレベル算出
		public static int culc_level_member_from_exp(long exp) {
			int level = 1;
			// Anything below 27, the level 2 total, stays at level 1.
			if(exp >= culc_exp_member_from_level(2)) {
				// Inverts culc_exp_member_from_level with a float cube root minus 1: exp 125 gives
				// a root of about 5, so level 4.
				level = (int)Mathf.Pow((float)exp, (float)0.33333334)-1;
			}
			return level;
		}

		//ユニットレベルから経験値に変換
		public static long culc_exp_from_level(int level, int rarity) {
			int coefficient = GetCoefficient(rarity);
			// This equals coefficient × (level - 1)²: level 1 needs 0, and rarity 3 at level 5
			// needs 100 × 16 = 1600. Rarities above 3 use 110.
			return (coefficient*(int)Mathf.Pow(level, 2))-(coefficient*2*level)+coefficient;
		}

		//ユニット経験値からレベル算出
		public static int culc_level_from_exp(long exp, int rarity) {
			//係数
			int coefficient = GetCoefficient(rarity);
			// exp / coefficient is integer division, so the quotient is truncated before the
			// square root. For example, exp 1700 at rarity 3 gives 17, a root of about 4.12, and
			// so level 5, matching the 1600 threshold from culc_exp_from_level.
			return (int)(Mathf.Sqrt(exp/coefficient)+1);
		}

		//ユニットレベルから経験値に変換
		public static long culc_skill_exp_from_level(int level, int rarity) {
			int coefficient = GetCoefficient(rarity);
			// Same curve as culc_exp_from_level, so skill levels and unit levels share one table
			// per rarity.
			return (coefficient*(int)Mathf.Pow(level, 2))-(coefficient*2*level)+coefficient;
		}

		//ユニットスキル経験値からレベル算出
		public static int culc_skill_level_from_exp(long exp, int rarity) {
			int coefficient = GetCoefficient(rarity);
			// Mirrors culc_level_from_exp for skills, with the same truncating division.
			return (int)(Mathf.Sqrt(exp/coefficient)+1);
		}

		//レアリティから係数を取得
		public static int GetCoefficient(int rarity)
		{
			// Rarities up to 3 use 100 and all higher ones use 110. Changing these values shifts
			// every unit and skill level threshold.
			return (rarity <= 3) ? 100 : 110;
		}

		public static int calc_eqpt_price_friend_shop(int price) {
			// Adds 20% and truncates, so 1000 becomes 1200 and 99 becomes 118.
			return (int)((double)price*1.2);
		}

		public static long calc_unit_exp(int rarity,int unitLevel)
		{
			// Rarities up to 3 use 105 and higher ones 175, multiplied by (level - 1)²: rarity 4
			// at level 3 gives 700. This curve is separate from culc_exp_from_level.
			int coefficient = (rarity<=3)?105:175;
			return (long)(coefficient * Mathf.Pow((unitLevel-1), 2));
		}

		public static int calc_unit_skill_exp(int rarity,int skillLevel)
		{
			// Scales with rarity: rarity 2 at skill level 4 gives 100 × 9 = 900.
			int coefficient = 50 * rarity;
			return (int)(coefficient * Mathf.Pow((skillLevel-1), 2));
		}

		public static int getCurrentSt(string stamina_at, int max_st)
		{
			// stamina_at is parsed with DateTime.Parse under the current culture and compared with
			// local time, so the stored string has to parse on the device and is read as a local
			// timestamp.
			DateTime baseTime = DateTime.Parse(stamina_at);
			DateTime currentTime = DateTime.Now;

			//currentTime系がstamina_at（データのtime）よりあとでないとおかしくなる
			TimeSpan orgTimeSpan = (currentTime-baseTime);

			float staminaRecoveryTime = 10.0f;
			// One point per full 10 minutes, truncated, so 35 minutes elapsed gives 3.
			int recoveryStamina = (int)(orgTimeSpan.TotalMinutes/staminaRecoveryTime);
			// Recovery is capped at max_st.
			if(max_st < recoveryStamina)
			{
				recoveryStamina = max_st;
			}
			return recoveryStamina;
		}

		public static string getCurrentStAtOne(string stamina_at, int max_st)
		{
			int cStaminaCount = getCurrentSt(stamina_at, max_st);
			// A full bar returns "--" instead of a countdown.
			if (cStaminaCount == max_st)return "--";
			int SECOND = 10;  //回復秒数
			DateTime baseTime = DateTime.Parse(stamina_at);
			DateTime currentTime = DateTime.Now;
			//データのtime系はstamina_at（データのtime）よりあとでないとおかしくなる
			long baseTime_tot = (currentTime.Ticks - baseTime.Ticks);
			TimeSpan orgTimeSpan =  new TimeSpan(baseTime_tot);
			long orgTime_totalMin = (long)orgTimeSpan.TotalMinutes;  //経過時間分
			// 経過時間スタミナ - 現在スタミナ = 回復していない時間分
			long Out_time_min = orgTime_totalMin - (cStaminaCount * SECOND);

			// Subtracts the time already turned into points, then counts down to the next step.
			// With 35 minutes and 3 points, 5 minutes remain in the step, so the result is "5"; at
			// exactly 30 minutes the remainder is 0 and the result is 10. SECOND has to stay equal
			// to the 10-minute step in getCurrentSt.
			long Time_tot = SECOND - Out_time_min % SECOND;  //回復までの時間
			return string.Format("{0}",Time_tot);
		}

		public static int getTicketCount(string pvp_at)
		{
			DateTime baseTime = DateTime.Parse(pvp_at);
			DateTime currentTime = DateTime.Now;
			long orgTicks = (currentTime.Ticks - baseTime.Ticks);
			TimeSpan orgTimeSpan = new TimeSpan(orgTicks);

			// TotalMinutes is truncated to int before dividing, giving one ticket per full 30
			// minutes, so 75 minutes gives 2.
			int ticketCount = ((int)orgTimeSpan.TotalMinutes / 30);

			// The count is capped at max_ticket_count, which is 3.
			if(VELNELIX.FORMULA.max_ticket_count < ticketCount)
			{
				ticketCount = VELNELIX.FORMULA.max_ticket_count;
			}

			return ticketCount;
		}

		public static long CalcRequiredUnitExp(int unitLevel, int rarity)
		{
			//次のレベルに上がるまでに必要なEXP
			long currentLevelExp = culc_exp_from_level(unitLevel,rarity);
			long nextLevelExp = culc_exp_from_level(unitLevel+1,rarity);
			
			// Reduces to coefficient × (2 × level - 1): rarity 3 at level 5 needs 2500 - 1600 =
			// 900.
			return (nextLevelExp - currentLevelExp);
		}

		public static long CalcRemainUnitExp(int unitLevel, int rarity, long unitExp)
		{
			//次のレベルに上がるまでに必要なEXP
			long currentLevelExp = culc_exp_from_level(unitLevel,rarity);

			// Gives the experience earned within the current level: 1800 at level 5, rarity 3,
			// gives 200. A unitExp below the level threshold gives a negative result.
			return unitExp - currentLevelExp;
		}

		public static long CalcRequiredSkillExp(int skillLevel, int rarity)
		{
			//次のレベルに上がるまでに必要なEXP
			long currentLevelExp = culc_skill_exp_from_level(skillLevel,rarity);
			long nextLevelExp = culc_skill_exp_from_level(skillLevel+1,rarity);
			
			// The skill curve matches the unit curve, so this returns the same as
			// CalcRequiredUnitExp for the same inputs.
			return (nextLevelExp - currentLevelExp);
		}

		/// <summary>
		/// The argument order differs from CalcRemainUnitExp: here experience comes before rarity.
		/// </summary>
		public static long CalcRemainSkillExp(int skillLevel, long skillExp, int rarity)
		{
			//次のレベルに上がるまでに必要なEXP
			long currentLevelExp = culc_skill_exp_from_level(skillLevel,rarity);
			
			return skillExp - currentLevelExp;
		}

	}
	#endregion

	#region Game
	public class GAME
	{
		/// <summary>
		/// Initialized once when GAME is first used. language follows the device language, while
		/// timezone is the fixed value from TIMEZONE.
		/// </summary>
		public static string language = LANGUAGE.getSYSTEM_LANGUAGE();
		public static string timezone = TIMEZONE.getSYSTEM_TIMEZONE();
		public static string terminal_code = null;
		public static string member_id = null;
		public static string member_name = "dummy_test";
		public static bool isSkillTestMode  = false;

		public static string next_scene = SCENE.COMMON;

		public static bool isFinishedTutorial {
			get {
				// Stored as the string form of a bool, and a missing key defaults to False.
				// bool.Parse throws if the stored text is not a bool string.
				string strVal = PlayerPrefs.GetString("FinishedTutorialFlag", bool.FalseString);
				return bool.Parse(strVal);
			}
			set  {
				PlayerPrefs.SetString("FinishedTutorialFlag", value.ToString());
			}
		}

		public static string access_token
		{
			// These key strings equal KEY.ACCESS_TOKEN and KEY.DEVICE_TOKEN, so they have to
			// change together or stored tokens will no longer be found.
			get { return PlayerPrefs.GetString("velnelix_playerprefs_key_asset_token"); }
			set { PlayerPrefs.SetString("velnelix_playerprefs_key_asset_token", value); }
		}
		public static string device_token
		{
			get { return PlayerPrefs.GetString("velnelix_playerprefs_key_device_token"); }
			set { PlayerPrefs.SetString("velnelix_playerprefs_key_device_token", value); }
		}

		public static bool isLogin()
		{
			// PlayerPrefs.GetString returns an empty string for a missing key, so a device with no
			// stored token reads as logged out.
			if (access_token == null || access_token == string.Empty) {
				return false;
			} else {
				return true;
			}
		}

		#region PARTY
		public class PARTY
		{
			//定数
			public const int MEMBER_NONE= 0;
			/// <summary>
			/// Party slots run from 1 to 10, and both the selected slot and the upload slot start
			/// at the first.
			/// </summary>
			public const int slot_min = 1;
			public const int slot_max = 10;

			public static int select_party_slot =  slot_min;
			public static int upload_party_slot =  slot_min;

			public class EDITOR
			{
				public static int TargetPartySlot
				{
					get 
					{ 
						// Persisted across sessions and defaulting to slot_min. The setter does
						// not clamp the value to slot_min..slot_max.
						int slotNo = PlayerPrefs.GetInt("TargetPartySlot", VELNELIX.GAME.PARTY.slot_min); 
						return slotNo;
					}
					set { PlayerPrefs.SetInt("TargetPartySlot", value); }
				}
			}
		}
		#endregion

		#region BATTLE
		public class BATTLE
		{
			public static String NextScene = SCENE.BATTLE_PVP;
			public static int PVP_Play_BorderLevel = 5;
		}
		#endregion
	}

	#endregion

	public class JSON {
		/// <summary>
		/// RES_OK is a float, while the other codes are int.
		/// </summary>
		public const float	RES_OK = 0;

		public const int	SERVER_FLG_FALSE = 0;
		public const int	SERVER_FLG_TRUE = 1;

		public const int	APP_VER_TOO_OLD = 2;
		public const int	RES_MAINTAIN = 3;
		public const int	MASTER_VERSION_TOO_OLD = 5;
	}

	#region KEY
	public class KEY
	{
		private const string prefix = "velnelix_playerprefs_key_";
		
		/// <summary>
		/// Every key shares the prefix. Values under these keys are already written to PlayerPrefs,
		/// so renaming a key, even a misspelled one, leaves old data unread.
		/// </summary>
		public const string DATA_PURCHASE	   = prefix + "parchase_data";
		public const string DATA_REGIST		   = prefix + "regist_data";
		public const string DATA_QUEST_STORY_ID_MAX = prefix + "quest_story_id_max";
		public const string DATA_QUEST_STORY_PREFIX = prefix + "quest_story_data_";
		public const string DATA_SCENARIO_PREFIX = prefix + "scenario_";										// シナリオ：シナリオ本体
		public const string DATA_SCENARIO_CHECKED_PREFIX = prefix + "scenario_checked_";
		public const string DATA_QUEST_STORY_EVENT = prefix + "quest_story_event_data";
		public const string DATA_MEMBER_ME         = prefix + "member_me";
		
		public const string DATA_MEMBER_PARTY_LIST  = prefix + "member_party_list";
		public const string DATA_MASTER_UNIT_FRIENDLY  = prefix + "master_unit_friendly";
		public const string DATA_MASTER_HONOR_LIST  = prefix + "master_honor_list";
		
		public const string DATA_UNIT_LIST  		= prefix + "unit_list_data";
		public const string DATA_EQUIPMENT_LIST		= prefix + "equipment_list_data";
		public const string DATA_EQUIPMENT_WEAPON_BUY = prefix + "equipment_weapon_buy";
		public const string DATA_MEMBER_EQUIPMENT_ALL = prefix + "member_equipment_all";

		public const string DATA_LOTTERY_LIST  = prefix + "lottery_list";
		public const string DATA_MY_SHOP_SALES_LIST  = prefix + "my_shop_sales_list";
		public const string DATA_MY_PROFILE_SHOW = prefix + "my_profile_show";
		public const string DATA_CREATE_USER_SHOP = prefix + "create_user_shop";
		public const string DATA_COLLECTION_UNITS = prefix + "collection_units";
		

		public const string DATA_PRESENT_LIST  = prefix + "present_list";

		public const string DATA_FRIEND_LIST  = prefix + "friend_list";
		public const string DATA_FRIEND_REQUESTING_PERSONS = prefix + "friend_requesting_persons";
		public const string DATA_FRIEND_WAITING_PERSONS = prefix + "friend_waiting_persons";
		public const string DATA_FRIEND_GIFT_LIST  = prefix + "friend_gift_list";

		//キャッシュ
		public const string DATA_MASTER_UNITS_CACHE  = prefix + "master_units_cache";
		public const string DATA_EVO_UNITS_CACHE     = prefix + "evo_units_cache";

		//Asset
		public const string DATA_ASSETBUNDLE_LIST = prefix + "assetbundle_list";

		//ユーザーの情報
		public const string DATA_PERSON_PROFILE  = prefix + "person_profile";

		//基盤
		public const string ACCESS_TOKEN		= VELNELIX.KEY.prefix + "asset_token";
		/// <summary>
		/// ACCESS_TOKEN and DEVICE_TOKEN match the literal keys used by GAME.access_token and
		/// GAME.device_token.
		/// </summary>
		public const string DEVICE_TOKEN		= VELNELIX.KEY.prefix + "device_token";

		//バトル情報
		public const string DATA_BATTLE_PVP = prefix + "battle_pvp";
	};
	#endregion

	#region LANGUAGE
	public class LANGUAGE
	{
		public const string DEF = "en_US";
		public const string JAPANESE = "ja_JP";
		public const string ENGLISH = "en_US";
		public const string CHINESE = "zh_TW";
		
		public static string getSYSTEM_LANGUAGE()
		{
			switch (Application.systemLanguage)
			{
			case SystemLanguage.English:
				return ENGLISH;
			case SystemLanguage.Japanese:
				return JAPANESE;
			case SystemLanguage.Chinese:
				return CHINESE;
			default:
				// Any unlisted language maps to en_US, and DEF holds the same value.
				return ENGLISH;
			}
		}
	}
	#endregion
	
	#region SCENE
	public class SCENE {
		public const string TOP					   = "sc_top";
		public const string OPENING_SCREEN		   = "sc_opening_screen";							// オープニング：TAP TO STARTのスプラッシュ画像
		public const string OPENING_SCENARIO	   = "sc_opening_scenario";							// オープニング：TAP TO STARTのシナリオ
		public const string DECK				   = "sc_deck";
		public const string QUEST_SUPPORTER		   = "sc_supporter";
		public const string UNIT_LIST			   = "sc_unit";
		public const string PARTY				   = "sc_party";
		public const string PARTY_SELECT		   = "sc_party_select";
		public const string BATTLE_PVP			   = "sc_pvp_battle";
		public const string BATTLE_PVP_RESULT	   = "sc_battle_pvp_result";		
		public const string BATTLE_QUEST		   = "sc_battle_quest";
		public const string SUMMON_PUZZLE		   = "sc_summon_puzzle";
		public const string STORY				   = "sc_quest_story";
		public const string COMMON			   	   = "sc_common";
		public const string ASSET_PRELOADER 	   = "sc_asset_preloader";
		public const string MEGAMI_SELECTION       = "sc_megami_selection";
		public const string BATTLE_REWARD		   = "sc_battle_reward";
		public const string REGISTER			   = "sc_register";
		public const string DOWNLOAD			   = "sc_download";
		public const string CHECK_DOWNLOAD		   = "sc_check_download";
		public const string TUTORIAL			   = "sc_tutorial";
		public const string BASEMENT			   = "sc_basement";
		public const string CRYSTAL_SHOP		   = "sc_crystal_shop";
		public const string POWERUP                = "sc_powerup";
		public const string MAINTAIN			   = "sc_maintain";				//メンテナンス表示シーン
		public const string NEWS				   = "sc_news";
		public const string EVENT_QUEST			   = "sc_event_quest";
		public const string SUMMON_LIST			   = "sc_summon_list";
	};
	#endregion
	
	#region TIMEZONE
	public class TIMEZONE {
		public const string ASIA_TOKYO			= "Asia/Tokyo";
		public static long getUNIXTIME()
		{
			// Subtracts the 1970 epoch from the current UTC time and returns milliseconds, not
			// seconds.
			DateTime diffTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			DateTime           now = System.DateTime.Now.ToUniversalTime();
			TimeSpan              t = now - diffTime;
			
			return (long)t.TotalMilliseconds;
		}
		public static string getSYSTEM_TIMEZONE()
		{
			// Returns Asia/Tokyo regardless of the device's own setting.
			return ASIA_TOKYO;
		}
	};
	
	#endregion
	
}
