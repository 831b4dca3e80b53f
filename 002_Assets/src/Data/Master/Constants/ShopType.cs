namespace Constants
{
	/// <summary>
	/// 会員ショップの種類（サーバの shop_type の値。装備種類と同じ並び）
	/// </summary>
	public enum ShopType
	{
		None = 0,
		Weapon = 1,		//武器屋
		Armor = 2,		//防具屋
	}
}
