namespace Constants
{
	/// <summary>
	/// ユニットの成長タイプ（サーバの unit_growth_type の値）
	/// </summary>
	public enum UnitGrowthType
	{
		UNIT_GROWTH_TYPE_0 = 0,
		UNIT_GROWTH_TYPE_1 = 1,
		UNIT_GROWTH_TYPE_2 = 2,
		UNIT_GROWTH_TYPE_3 = 3,
		UNIT_GROWTH_TYPE_4 = 4,
		UNIT_GROWTH_TYPE_5 = 5,
	}
}
