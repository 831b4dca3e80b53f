/*
 * Defines shared enums for equipment, element and present kinds, plus the mapping from the
 * server's two-letter element codes to EnumElemType.
 */
using UnityEngine;

/// <summary>
/// 装備種類も含めて共通の型定義をここに記述する.
/// サーバマスタとはバラバラになるのでここに置く.
/// </summary>
public class CommTypes
{
	public enum EnumEqptType
	{
		None = 0,				/* ユーザ所有ユニットではない装備品が入ることはないが0番目はダミーにしておく */
		Weapon,
		Armor,
		Accessory,
		Max
	};
	public enum EnumElemType
	{
		None = 0,
		Flame,
		Water,
		Wind,
		Earth,
		Rainbow,
		Dark,
		Max
	};
	// SRVから伝わってくる属性略語文字列を属性Enumに変換する.
	public static CommTypes.EnumElemType transElemShortStrToEnum(string elemStr)
	{
		// Matching is exact and case-sensitive. "BK", "re", null or any unlisted code all give
		// None.
		switch (elemStr)
		{
		case "RE":
			return EnumElemType.Flame;
		case "GR":
			return EnumElemType.Water;
		case "YL":
			return EnumElemType.Wind;
		case "BL":
			return EnumElemType.Earth;
		case "WH":
			return EnumElemType.Rainbow;
		case "PR":
			return EnumElemType.Dark;
		case "BK":
			return EnumElemType.None;
		default:
			return EnumElemType.None;
		}
	}

	/// <summary>
	/// Values are explicit, so a server integer casts straight to a member, e.g. 5 → Weapon.
	/// </summary>
	public enum EnumPresentValueType
	{
		None = 0,
		Diamond = 1,
		Money = 2,
		Coin = 3,
		Unit = 4,
		Weapon = 5,
		Armor = 6,
		Accessory = 7
//		 ↓サーバーApiのコメント
//		0:なし
//		1:魔晶石(diamond)
//		2:コイン(money)
//		3:FP(coin)
//		4:ユニット
//		5:武器
//		6:防具
//		7:アクセサリー
	}
}
