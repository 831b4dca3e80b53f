/*
 * A list of unit entries capped at the capacity given to the constructor; any add beyond that cap
 * is refused and returns false.
 */
using System;
using Velnelix.ServerResponse;
using System.Collections.Generic;

public class UnitContainer
{
	private int capacity = 1;
	private List<DataUnitList.DataUnitItem> units = new List<DataUnitList.DataUnitItem>();
	public int unitCount{
		get{return units.Count;}
	}
	public UnitContainer(int cap)
	{
		this.capacity = cap;
	}

	public bool addUnit(DataUnitList.DataUnitItem item) {
		if (units.Count >= capacity) {
			return false;
		}
		units.Add(item);
		return true;
	}
	
	public bool addUniqueUnit(DataUnitList.DataUnitItem item, bool removeDuplicateItem) {

		// Matches on member_unit_id; with removeDuplicateItem the existing entry is removed, so
		// adding the same unit twice toggles it out. Returning right after Remove avoids
		// continuing the enumeration over a changed list.
		foreach (DataUnitList.DataUnitItem unit in units) {
            if (unit.member_unit_id == item.member_unit_id) {
				if (removeDuplicateItem) {
					units.Remove(unit);
				}
				return false;
			}
		}
		return addUnit(item);
	}
	
	public void removeUnit(DataUnitList.DataUnitItem item) {
		units.Remove(item);
	}
	
	public bool itemContains(DataUnitList.DataUnitItem item) {
		return units.Contains(item);
	}
	
	public List<DataUnitList.DataUnitItem> getUnits() {
		// Returns the live list, so changes made through it skip the capacity check.
		return units;
	}
	
	public List<string> getListMemberUnitId() {
		List<string> memberUnitIdList = new List<string>();
		foreach (DataUnitList.DataUnitItem unit in units) {
			memberUnitIdList.Add(unit.member_unit_id);
		}
		
		return memberUnitIdList;
	}
}
