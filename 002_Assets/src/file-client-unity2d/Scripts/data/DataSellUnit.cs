/*
 * Holds a sell result: money, the sold member unit IDs, and the selling price.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

[System.Serializable]
public class DataSellUnit
{
	public DataSellUnitItem item;
	[System.Serializable]
	public class DataSellUnitItem
	{
		public int money;

		public List<string> member_unit_id;

		public int selling_price;
	}
}
