namespace Constants
{
	/// <summary>
	/// ガチャで消費する通貨の種類（サーバの exchange_item_type の値）
	/// </summary>
	public enum MoneyType
	{
		Diamond = 1,	//魔晶石
		Coin = 3,		//FP
	}
}
