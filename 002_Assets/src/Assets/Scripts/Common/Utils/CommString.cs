/*
 * Holds fixed UI strings as constants. Entries with {0} and {1} are string.Format templates.
 * Bracketed six-digit hex codes closed by [-] are colour markup read by NGUI labels, so both must
 * survive any edit to the wording.
 */
using UnityEngine;

public class CommString
{
	public const string ITEM_LEVEL_REQUIRED = "装備可能LV: {0}";
	public const string CREATE_SHOP_CONFIRM_MSG = "あなたが選択したチャー厶屋は以下です。\n本当によろしいですか?\n[F0E005]※後から変更するには魔晶石5個が必要です。[-]";
	/// <summary>
	/// Takes two format arguments, and the opening colour tag covers the whole text.
	/// </summary>
	public const string CREATE_SHOP_STORE_NAME = "[00D9FF]{0}のコスチャーム屋「{1}」[-]";
	public const string CREATE_SHOP_SUCCESS = "あなたのコスチャーム屋ができました!!";
	public const string CREATE_SHOP_EQPT_TYPE_WEAPON = "武";
	public const string CREATE_SHOP_EQPT_TYPE_ARMOR = "防";
	public const string USER_SHOP_CONFIRM_BUY = "Buy {0} for mall coin [FF7272]{1}[-] ?";
	public const string USER_SHOP_SUCCESS_BUY = "Success";
	public const string SHOP_CONFIRM_BUY = "このアイテムを購入しますか。";
	public const string SHOP_BUY_SUCCESS = "購入しました。";
	public const string ELEM_FLAME = "火";
	public const string ELEM_WIND = "風";
	public const string ELEM_WATER = "水";
	public const string ELEM_EARTH = "土";
	public const string ELEM_RAINBOW = "虹";
	public const string FRIEND_ID = "フレンドID";
	public const string FRIEND_DESIGNATION = "称号";
	public const string FRIEND_REQUESTING = "申請中";
	public const string FRIEND_CONFIRM_OK = "OKする";
	public const string FRIEND_FOUND = "フレンドが見つかりました!";
	public const string FRIEND_INVITATION_SEND = "リクエストを行いました";
	public const string FRIEND_SEND_REQUEST = "申請する";
	public const string FRIEND_SEND_CANCEL = "やめる";
	public const string GIFT_PATROL_TIME = "訪れた日";
	public const string EQPT_POS_STATUS_EQUIP = "装備";
	public const string EQPT_POS_STATUS_CHANGE = "変更";
	public const string TREASURY_COIN = " FP";
	public const string TREASURY_DIAMOND = "魔晶石";
	public const string TREASURY_MONEY = "コイン";
	public const string PRESENT_WITHDRAWN = "を受け取りました";
	public const string COMBINE_SYNTHESIZE = "合成する";
	public const string COMBINE_NOT_ENOUGH_MONEY = "コイン不足";

	/// <summary>
	/// Returns strId unchanged, so no lookup happens and a caller gets back exactly the id it
	/// passed, including null.
	/// </summary>
	public static string getString(string strId)
	{
		return strId;
	}
}
