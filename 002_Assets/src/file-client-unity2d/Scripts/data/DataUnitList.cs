/*
 * Keeps a player's units keyed by member_unit_id, along with a count of owned copies per unit_id.
 * init builds the counts from unitItems and then drops the items array. Add and Remove keep both
 * maps in step, ignoring a duplicate member ID on Add and an unknown ID on Remove. reCountUnit
 * rebuilds the counts from items.
 */
using System.Collections.Generic;

/// <summary>
/// データ ユニット リスト.
/// </summary>
[System.Serializable]
public class DataUnitList : LocalStorage <DataUnitList>
{
	public DataUnitItem[] items;
	public Dictionary< string, DataUnitItem> unitItems;
	public Dictionary< string, int> unitIdCounts = new Dictionary<string, int>();

    public void init()
    {
		foreach( DataUnitItem eqpt in unitItems.Values )
		{
			countUnits( eqpt.unit_id );
		}
		items = null;
    }

	public void reCountUnit()
	{
		unitIdCounts = new Dictionary<string, int>();
		foreach( DataUnitItem eqpt in items )
		{
			countUnits( eqpt.unit_id );
		}
	}
	
	
	/// <summary>
	/// A missing key is set to 0 and then incremented, so a unit's first sighting stores 1.
	/// </summary>
	private void countUnits( string unitId)
	{
		if (!unitIdCounts.ContainsKey(unitId))
		{
			unitIdCounts [unitId] = 0;
		}
		unitIdCounts[ unitId] ++;
	}


	public void Add(DataUnitItem dataUnit)
	{
		if (unitItems.ContainsKey(dataUnit.member_unit_id))
		{
			return;
		}
		unitItems.Add(dataUnit.member_unit_id, dataUnit);
	
		if (!unitIdCounts.ContainsKey(dataUnit.unit_id))
		{
			unitIdCounts[dataUnit.unit_id] = 1;
		}else{
			unitIdCounts[dataUnit.unit_id] ++;
		}
	}
	
	public void Remove(string memberUnitId)
	{
		if (unitItems.ContainsKey(memberUnitId))
		{
			DataUnitItem unitItem = unitItems[memberUnitId];
			unitItems.Remove(memberUnitId);
			unitIdCounts[unitItem.unit_id] --;
		}
	}

	/// <summary>
	/// ユニットリストアイテム
	/// </summary>
	[System.Serializable]
	public class DataUnitItem  : DataUnitBase
	{
		public int dataIndex;
		public bool isSelected;
		public bool isFetchedDetail;

		/// <summary>
		/// MemberwiseClone copies fields shallowly, so reference fields such as equipmentsMeValue
		/// are shared with the original.
		/// </summary>
		public DataUnitItem GetCopy()
		{
			return (DataUnitItem)this.MemberwiseClone();
		}
	}
}
