namespace Constants
{
	/// <summary>
	/// 属性（サーバの element_type の値）
	/// </summary>
	public enum ElementType
	{
		None = 0,
		Flame = 1,		//火
		Water = 2,		//水
		Wind = 3,		//風
		Earth = 4,		//地
		Rainbow = 5,	//虹
		Dark = 6,		//闇
	}
}
