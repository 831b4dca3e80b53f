/*
 * Master-data constants and helpers. Element maps element types to sprite names and keys, and the
 * extension classes turn element and growth-type ints into keys, title-cased words or localized
 * names. URL rebuilds each API endpoint on every access by appending a path to API.API_HOST, while
 * PATH holds the same kind of paths without the host. HTTP holds response codes and a parser that
 * reads a status code from the front of an error string.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;


namespace Constants
{
	public class Bool {
        /// <summary>
        /// DB上bool型表現
        /// </summary>
        public const int INT_TRUE = 1;
	}
	
	/// <summary>
	/// Both tables key the same six element types; spriteNames is private and read only through
	/// getSpriteName.
	/// </summary>
	public class Element{
		//返却のスプライト
		static Dictionary<ElementType,string> spriteNames = new Dictionary<ElementType,string>{
			{ElementType.Flame, "ico_element_1"},
			{ElementType.Water, "ico_element_2"},
			{ElementType.Wind,  "ico_element_3"},
			{ElementType.Earth, "ico_element_4"},
			{ElementType.Rainbow, "ico_element_5"},
			{ElementType.Dark, "ico_element_6"},
		};
		
		//名前
		public static Dictionary<ElementType,string> elementKeys  = new Dictionary<ElementType,string> {
			{ElementType.Flame, "flame"},
			{ElementType.Water, "water"},
			{ElementType.Wind, "wind"},
			{ElementType.Earth, "earth"},
			{ElementType.Rainbow, "rainbow"},
			{ElementType.Dark,"dark"}
		};
		
		
		/// <summary>
		/// The int is cast to ElementType with no range check; a value not among the six keys
		/// returns null rather than throwing.
		/// </summary>
		public static string getSpriteName(int elementType) {
			ElementType e = (ElementType)elementType;
			string result =  null;
			if (spriteNames.ContainsKey(e))
			{
				result = spriteNames[e];
			}
			return result;
		}
	}
}

namespace Constants {
	/// <summary>
	/// エレメンタルタイプ 拡張クラス
	/// </summary>
	internal static class ElementTypeExtension {
		
		/// <summary>
		/// 属性KEYを取得する
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string ToElementKey(this int value)
		{
			// The key comes from the DataElement record for this value, and the two methods below
			// build on it.
			return DataElement.getItem(value).key;
		}

		/// <summary>
		/// 属性文字を取得する
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string ToElementString(this int value)
		{
			// The key is lowered before title-casing because ToTitleCase leaves words written all
			// in capitals unchanged, so "WATER" becomes "Water"; casing follows the current
			// culture.
			return  CultureInfo.CurrentCulture.TextInfo.ToTitleCase(value.ToElementKey().ToLower());
		}		

		/// <summary>
		/// 属性名を取得する
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
        public static string ToElementName(this int value)
        {
            // A key of flame asks Localization for element_name_flame.
            return Localization.instance.Get( string.Format("element_name_{0}",value.ToElementKey()));
        }
	}


	/// <summary>
	/// 成長タイプ 拡張クラス
	/// </summary>
	internal static class GrowthTypeExtension
	{
		
		public static string ToGrowthName(this int value)
		{
            // A value of 2 asks for growth_type_2.
            string result = Localization.instance.Get(string.Format("growth_type_{0}", value));

            // A result that still starts with the growth_type_ prefix is treated as having no
            // translation, and null is returned in its place.
            if( result.StartsWith("growth_type_")) {
                result = null;
            }
            return result;
		}
	}
}



namespace Velnelix.Settings
{
    /// <summary>
    /// URL
    /// </summary>
    public class URL
    {
        /// <summary>
        /// API.API_HOST取得用メソッド
        /// </summary>
        /// <param name="isSSL"></param>
        /// <returns></returns>
        static string GetAPIHostName(bool isSSL = false)
        {
            // Both branches return API.API_HOST, so the flag each endpoint passes gives the same
            // host.
            if (isSSL)
            {
                return API.API_HOST;
            }
            else
            {
                return API.API_HOST;
            }
        }

        /// <summary>
        /// Paths are appended with no separator, so any slash between host and path must come from
        /// API.API_HOST. REGSTER and LOGIN pass true; every other member passes false.
        /// </summary>
        public static string REGSTER { get { return GetAPIHostName(true) + "auth_terminal/register"; } }
        public static string LOGIN { get { return GetAPIHostName(true) + "auth_terminal/login"; } }
        public static string UPDATE_APN_TOKEN { get { return GetAPIHostName(false) + "member/update_apn_token"; } }
		public static string getQUEST_STORY() { return GetAPIHostName(false) + "quest/story"; }
		/// <summary>
		/// Builds the same address as QUEST_BONUS further down; changing one path does not change
		/// the other.
		/// </summary>
		public static string getQUEST_BOUNUS() { return GetAPIHostName(false) + "member/quest/bonus"; }
		//以下イベント専用
		public static string getQUEST_STORY_EVENT() { return GetAPIHostName(false) + "event_quest/stages"; }
		
        /// <summary>
        /// Members written as methods and those written as properties both rebuild the full string
        /// on each call; only the access syntax differs.
        /// </summary>
        public static string getMEMBER_LIST() { return GetAPIHostName(false) + "member/unit/list"; }
        public static string getMEMBER_EQUIP() { return GetAPIHostName(false) + "member/unit/equip"; }
        public static string getMemberInvitation() { return GetAPIHostName(false) + "member/invitation/accept_invitation"; }
        public static string getPARTY_SHOW() { return GetAPIHostName(false) + "member/party/show"; }
        public static string getPATY_LIST() { return GetAPIHostName(false) + "member/party/list"; }
        public static string getPARTY_UPDATE() { return GetAPIHostName(false) + "member/party/update"; }
        public static string getUNIT_COMBINE() { return GetAPIHostName(false) + "member/unit/combine"; }
        public static string getMASTER_UNIT_FRIENDLY() { return GetAPIHostName(false) + "unit/friendly_list"; }
        public static string MASTER_HONOR_LIST { get { return GetAPIHostName(false) + "honor/list"; } }
        public static string getMASTER_UNIT_ENEMY() { return GetAPIHostName(false) + "unit/enemy_list"; }
        public static string getUNIT_EVOLUTION() { return GetAPIHostName(false) + "member/unit/evolution"; }
        public static string getEQUIPMENT_LIST() { return GetAPIHostName(false) + "equipment/list"; }
        public static string getEQUIPMENT_SELL() { return GetAPIHostName(false) + "member/equipment/sell"; }
        public static string getUNIT_SELL() { return GetAPIHostName(false) + "member/unit/sell"; }
        public static string getMEMBER_EQUIPMENT_ALL() { return GetAPIHostName(false) + "member/equipment/all"; }
        public static string getLOTTERY_LIST() { return GetAPIHostName(false) + "member/unit_lottery/list"; }
        public static string MEMBER_LOTTERY_DRAW_BOX { get { return GetAPIHostName(false) + "member/unit_lottery/draw_box"; } }
        /// <summary>
        /// lotteryIndex_ is concatenated without escaping: "7" gives unit_lottery/7/lineup after
        /// the host, and null gives unit_lottery//lineup.
        /// </summary>
        public static string getLOTTERY_LINE_UP(string lotteryIndex_) { return GetAPIHostName(false) + "unit_lottery/" + lotteryIndex_ + "/lineup"; }
        public static string MEMBER_LOTTERY_DRAW_BOX_Pack { get { return GetAPIHostName(false) + "member/unit_lottery/draw_box_pack"; } }
        public static string getMEMBER_CREATE_SHOP() { return GetAPIHostName(false) + "member/create_shop"; }
        public static string SKILL_LIST { get { return GetAPIHostName(false) + "skill/list"; } }
		public static string ALL_EFFECTS { get { return GetAPIHostName(false) + "skill/all_effects"; } }
        public static string ALL_LEADER_SKILL_LABEL_INFO { get { return GetAPIHostName(false) + "leader_skill/all_leader_skill_label_info"; } }
        /// <summary>
        /// RECREATE_SHOP and DIAMOND_SHOP_PVP_RECREATE_SHOP produce the same address, and
        /// PATH.MEMBER_RECREATE_SHOP holds the same path.
        /// </summary>
        public static string RECREATE_SHOP { get { return GetAPIHostName(false) + "diamond_shop/recreate_shop"; } }
        /// <summary>
        /// The returned string still contains {0} and {1}, so a string.Format must supply both
        /// before it is a usable address.
        /// </summary>
        public static string getMY_SHOP_EQUIPMENT_BUY() { return GetAPIHostName(false) + "user/my/equipment/{0}/{1}/buy"; }
        /// <summary>
        /// {2} fills the segment after user/friend/ and comes before {0} and {1}, so a
        /// string.Format over it needs at least three arguments.
        /// </summary>
        public static string getFriend_SHOP_EQUIPMENT_BUY() { return GetAPIHostName(false) + "user/friend/{2}/equipment/{0}/{1}/buy"; }
        public static string getMY_SHOP_SALES_LIST() { return GetAPIHostName(false) + "member/shop_sales/list"; }
        //自分と友人と他人のステータス
        public static string getMY_PROFILE_SHOW() { return GetAPIHostName(false) + "user/my/profile/show"; }
        public static string DIAMOND_SHOP_ST_RECOVER { get { return GetAPIHostName(false) + "diamond_shop/recover_stamina"; } }
        public static string DIAMOND_SHOP_PVP_TICKETS_RECOVER { get { return GetAPIHostName(false) + "diamond_shop/recover_pvp_tickets"; } }
        public static string DIAMOND_SHOP_PVP_RECREATE_SHOP { get { return GetAPIHostName(false) + "diamond_shop/recreate_shop"; } }
        public static string DIAMOND_SHOP_EXTEND_ITEM_UNIT { get { return GetAPIHostName(false) + "diamond_shop/extend_item_limit/unit"; } }
        public static string DIAMOND_SHOP_EXTEND_ITEM_ARMOR { get { return GetAPIHostName(false) + "diamond_shop/extend_item_limit/armor"; } }
        public static string DIAMOND_SHOP_EXTEND_ITEM_WEAPON { get { return GetAPIHostName(false) + "diamond_shop/extend_item_limit/weapon"; } }
        public static string DIAMOND_SHOP_EXTEND_ITEM_ACCESSORY { get { return GetAPIHostName(false) + "diamond_shop/extend_item_limit/accessory"; } }
        public static string DIAMOND_SHOP_EXTEND_ITEM_FRIEND { get { return GetAPIHostName(false) + "diamond_shop/extend_item_limit/friend"; } }
        public static string MEMBER_ME { get { return GetAPIHostName(false) + "member/me"; } }
        public static string UPDATE_MEMBER_DESCRIPTION { get { return GetAPIHostName(false) + "member/update_member_description"; } }
        public static string COLLECTION_UNITS { get { return GetAPIHostName(false) + "member/collection_units"; } }
        public static string UPDATE_LANGUAGE { get { return GetAPIHostName(false) + "member/update_language"; } }
        public static string SHOW_UNIT { get { return GetAPIHostName(false) + "unit/show"; } }
        public static string NOTICE_INFO { get { return GetAPIHostName(false) + "member/notice_info"; } }
        public static string UPDATE_TIMEZONE { get { return GetAPIHostName(false) + "member/update_timezone"; } }
        public static string PRESENT_LIST { get { return GetAPIHostName(false) + "member/present_box/list"; } }
        public static string PRESENT_WITHDRAW { get { return GetAPIHostName(false) + "member/present_box/withdraw_present"; } }
        public static string RANKING_PVP_TOTAL { get { return GetAPIHostName(false) + "pvp_ranking/total"; } }
        public static string RANKING_PVP_WEEKLY { get { return GetAPIHostName(false) + "pvp_ranking/weekly"; } }
        public static string RANKING_PVP_FRIEND { get { return GetAPIHostName(false) + "pvp_ranking/friend"; } }
        public static string STORY_ALL_PROCRESS { get { return GetAPIHostName(false) + "member/quest/all_process"; } }
        /// <summary>
        /// The shortest address here: the host followed by info alone.
        /// </summary>
        public static string BASIC_INFO { get { return GetAPIHostName(false) + "info"; } }
        public static string MEMBER_UNIT_PROTECTED { get { return GetAPIHostName(false) + "member/unit/protect"; } }
        public static string MEMBER_UNIT_UNPROTECTED { get { return GetAPIHostName(false) + "member/unit/unprotect"; } }
        public static string EVENT_QUEST_STAGES { get { return GetAPIHostName(false) + "member/event_quest/stages"; } }
        public static string QUEST_BONUS { get { return GetAPIHostName(false) + "member/quest/bonus"; } }
        /// <summary>
        /// Shares the devel/settings path with PATH.SETTING.
        /// </summary>
        public static string SETTING { get { return GetAPIHostName(false) + "devel/settings"; } }
        //フレンドリスト
        public static string getFRIEND_LIST() { return GetAPIHostName(false) + "user/my/friend/list"; }
        //友人の友人リスト
        public static string getFRIEND_FRIEND_LIST() { return GetAPIHostName(false) + "user/friend/{0}/friend/list"; }
        /// <summary>
        /// Friend-relation endpoints all sit under member/friend_relation/, the same paths PATH
        /// lists in its friend group.
        /// </summary>
        public static string getFRIEND_ASK() { return GetAPIHostName(false) + "member/friend_relation/ask_friendship"; }
        public static string getFRIEND_ACCEPT() { return GetAPIHostName(false) + "member/friend_relation/accept_friendship"; }
        public static string getFRIEND_REFUSE() { return GetAPIHostName(false) + "member/friend_relation/refuse_friendship"; }
        public static string getFRIEND_REQUESTING_PERSON() { return GetAPIHostName(false) + "member/friend_relation/requesting_persons"; }
        public static string getFRIEND_WAITING_PERSONS() { return GetAPIHostName(false) + "member/friend_relation/waiting_persons"; }
        public static string getFRIEND_BREAK_FRIENDSHIP() { return GetAPIHostName(false) + "member/friend_relation/break_friendship"; }
        public static string getFRIEND_STOP_ASKING() { return GetAPIHostName(false) + "member/friend_relation/stop_asking_friendship"; }
        public static string getFRIEND_PATROL() { return GetAPIHostName(false) + "member/friend_relation/patrol"; }
        public static string getFRIEND_GIFT_LIST() { return GetAPIHostName(false) + "member/friend_relation/friend_gifts"; }
        public static string getFRIEND_RECEIVE_GIFT() { return GetAPIHostName(false) + "member/friend_relation/receive_gift"; }
        public static string getRECEIVE_SHOP_SALES() { return GetAPIHostName(false) + "member/shop_sales/receive"; }
        //assets/data/に格納されるシナリオJSONをサーバから取得するAPI
        public static string SENARIO_SHOW { get { return GetAPIHostName(false) + "scenario/quest"; } }
        /// <summary>
        /// Unlike the other members, this fills its own placeholder. {0:D} writes the int in plain
        /// decimal, so story_id 12 gives member/quest/12/process, and a negative id keeps its minus
        /// sign.
        /// </summary>
        public static string getQUEST_PROCESS(int story_id) { string str = string.Format("member/quest/{0:D}/process", story_id); return GetAPIHostName(false) + str; }
        /// <summary>
        /// {0} is left in the returned string, as in getPERSON_PROFILE below, so it must be
        /// formatted before use.
        /// </summary>
        public static string getFRIEND_PROFILE() { return GetAPIHostName(false) + "user/friend/{0}/profile/show"; }
        public static string getPERSON_PROFILE() { return GetAPIHostName(false) + "user/person/{0}/profile/show"; }
        //補助メンバーの取得
        public static string getSUPPORTERS() { return GetAPIHostName(false) + "member/supporters"; }
        public static string BATTLE_PVP { get { return GetAPIHostName(false) + "member/pvp/fight"; } }
        public static string QUEST_MISSION_START { get { return GetAPIHostName(false) + "member/quest/mission_start"; } }
        public static string QUEST_MISSION_SUCCESS { get { return GetAPIHostName(false) + "member/quest/mission_success"; } }

        //イベント
        public static string EVENT_QUEST_START { get { return GetAPIHostName(false) + "member/event_quest/mission_start"; } }
        public static string MEMBER_PARTY_BUNDLE_UPDATE { get { return GetAPIHostName(false) + "member/party/bundle_update"; } }
        public static string QUEST_MISSION_FAIL { get { return GetAPIHostName(false) + "member/quest/mission_fail"; } }
        /// <summary>
        /// Gives the same address as EVENT_QUEST_START above.
        /// </summary>
        public static string getEVENT_QUEST_MISSION_START() { return GetAPIHostName(false) + "member/event_quest/mission_start"; }
        public static string getEVENT_QUEST_MISSION_SUCCESS() { return GetAPIHostName(false) + "member/event_quest/mission_success"; }
        public static string EVENT_QUEST_MISSION_FAIL { get { return GetAPIHostName(false) + "member/event_quest/mission_fail"; } }
        //正規購入
        public static string getPURCHASE_iOS() { return GetAPIHostName(false) + "member/iospayment/purchase"; }
        public static string getPURCHASE_ANDROID() { return GetAPIHostName(false) + "member/android_payment/purchase"; }
        //Unity開発用購入
        public static string getPURCHASE_UNITY() { return GetAPIHostName(false) + "devel/unity_purchase"; }
        public static string LEADER_SKILL_POOL { get { return GetAPIHostName(false) + "leader_skill/pools"; } }
        public static string SKILL_POOL { get { return GetAPIHostName(false) + "skill/pools"; } }
        public static string CHECK_MEMBER_NAME { get { return GetAPIHostName(false) + "check_member_name"; } }
    }
    /// <summary>
    /// Relative paths only, with no host. Most match a URL member, but ALL_SKILL_INFO has no URL
    /// counterpart.
    /// </summary>
    public class PATH
    {
        //ゲーム全体で使用する設定値取得
        public const string SETTING = "devel/settings";
        //auth
        public const string AUTH_TERMINAL_REGSTER = "auth_terminal/register";
        public const string AUTH_TERMINAL_LOGIN = "auth_terminal/login";
        //クエスト
        public const string QUEST_STORY = "quest/story";
        public const string QUEST_BOUNUS = "member/quest/bonus";
		//以下、イベント専用
		public const string QUEST_STORY_EVENT = "event_quest/stages";
		
        //メンバー
        public const string MEMBER_ME = "member/me";//管理パネルで使います
        public const string MEMBER_LIST = "member/unit/list";
        public const string MEMBER_PARTY_SHOW = "member/party/show";
        public const string MEMBER_PARTY_LIST = "member/party/list";
        public const string MEMBER_PARTY_UPDATE = "member/party/update";
        public const string MEMBER_UNIT_COMBINE = "member/unit/combine";
        public const string MEMBER_UNIT_EQUIP = "member/unit/equip";
        public const string MEMBER_EQUIPMENT_ALL = "member/equipment/all";
        //ユニット詳細
        public const string MASTER_UNIT_FRIENDLY = "unit/friendly_list";
        public const string MASTER_HONOR_LIST = "honor/list";
        public const string MASTER_UNIT_ENEMY = "unit/enemy_list";//アプリケーション使っていない
        public const string MEMBER_UNIT_EVOLUTION = "member/unit/evolution";
        //装備
        public const string EQUIPMENT_LIST = "equipment/list";
        public const string EQUIPMENT_SELL = "member/equipment/sell";
        public const string MY_SHOP_EQUIPMENT_BUY = "user/my/equipment/{0}/{1}/buy";
        /// <summary>
        /// Same {2}-first layout as URL.getFriend_SHOP_EQUIPMENT_BUY, so a change to one path needs
        /// the other changed too.
        /// </summary>
        public const string FRIEND_SHOP_EQUIPMENT_BUY = "user/friend/{2}/equipment/{0}/{1}/buy";
        public const string MY_SHOP_SALES_LIST = "member/shop_sales/list";
        //自分と友人と他人のステータス
        public const string MY_PROFILE_SHOW = "user/my/profile/show";
        public const string UNIT_SELL = "member/unit/sell";
        //ガチャ
        public const string LOTTERY_LIST = "member/unit_lottery/list";
        public const string MEMBER_CREATE_SHOP = "member/create_shop";
        public const string MEMBER_RECREATE_SHOP = "diamond_shop/recreate_shop";
        //パーティ
        public const string MEMBER_PARTY_BUNDLE_UPDATE = "member/party/bundle_update";

        //フレンド
        public const string FRIEND_LIST = "user/my/friend/list";            // 自分のフレンドリストの取得
        public const string FRIEND_FRIEND_LIST = "user/friend/{0}/friend/list";       // 友人の友人リストの取得
        public const string FRIEND_ASK = "member/friend_relation/ask_friendship";
        public const string FRIEND_ACCEPT = "member/friend_relation/accept_friendship";
        public const string FRIEND_REFUSE = "member/friend_relation/refuse_friendship";
        public const string FRIEND_REQUESTING_PERSONS = "member/friend_relation/requesting_persons";      // 申請者覧
        public const string FRIEND_WAITING_PERSONS = "member/friend_relation/waiting_persons";       // 受付待ち覧（承認待ち）
        public const string FRIEND_BREAK_FRIENDSHIP = "member/friend_relation/break_friendship";
        public const string FRIEND_STOP_ASKING = "member/friend_relation/stop_asking_friendship";       // 申請の取り消し
        public const string FRIEND_PATROL = "member/friend_relation/patrol";                // フレンドガチャ
        public const string FRIEND_GIFT_LIST = "member/friend_relation/friend_gifts";       // チェストの確認
        public const string FRIEND_RECEIVE_GIFT = "member/friend_relation/receive_gift";    // チェストを開ける
        // シナリオ取得
        public const string SCENARIO_QUEST = "scenario/quest";
        // クエストプロセス
        public const string QUEST_PROCESS_FORMAT = "member/quest/{0:D}/process";
        /// <summary>
        /// Each profile path carries one {0} placeholder for the user segment.
        /// </summary>
        public const string PERSON_PROFILE = "user/person/{0}/profile/show";
        public const string FRIEND_PROFILE = "user/friend/{0}/profile/show";
        //補助メンバーの取得
        public const string SUPPORTERS = "member/supporters";

        public const string QUEST_MISSION_START = "member/quest/mission_start";
        public const string QUEST_MISSION_SUCCESS = "member/quest/mission_success";
        public const string QUEST_MISSION_FAIL = "member/quest/mission_fail";
        // イベント
        public const string EVENT_QUEST_MISSION_START = "member/event_quest/mission_start";
        public const string EVENT_QUEST_MISSION_SUCCESS = "member/event_quest/mission_success";
        public const string EVENT_QUEST_MISSION_FAIL = "member/event_quest/mission_fail";

        //正規購入
        public const string PURCHASE_IOS = "member/iospayment/purchase";
        public const string PURCHASE_ANDROID = "member/android_payment/purchase";
        //Unity開発用購入
        public const string PURCHASE_UNITY = "devel/unity_purchase";

        // SkillInfo
        public const string ALL_SKILL_INFO = "skill/all_skill_label_info";
        public const string ALL_LEADER_SKILL_INFO = "leader_skill/all_leader_skill_label_info";
        /// <summary>
        /// The same path URL.UPDATE_APN_TOKEN appends to the host.
        /// </summary>
        public const string UPDATE_APN_TOKEN = "member/update_apn_token";
    }

    /// <summary>
    /// HTTP通信
    /// </summary>
    public class HTTP
    {
        /// <summary>不明なレスポンスコード</summary>
        public const int RES_UNKOWN = 0;
        /// <summary>正常レスポンスコード</summary>
        public const int RES_OK = 200;
        /// <summary>認証エラー</summary>
        public const int RES_NG_TOKEN = 401;

         // unity4.3 + はエラー文資料にエラーコードも入る
        public static int parseHttpStatusCode(string www_error)
        {
            // A null error string yields 0, the same value as RES_UNKOWN.
            if (www_error == null) return 0;

            string[] delis = { " " };
            // Splitting on spaces with empty entries removed skips leading and repeated spaces;
            // "404 Not Found" yields 404 from the first word.
            string[] words = www_error.Split(delis, System.StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return 0;

            // A first word that is not an integer, such as "Couldn't" in "Couldn't resolve host",
            // or one too large for int, makes int.Parse throw, and the catch returns 0.
            try {
                return int.Parse(words[0]);
            }
            catch {
                return 0;
            }
        }
    }
}
