/*
 * Click handler that fetches a clicked unit's detail, then keeps either the refreshed cached entry
 * or, when the unit may not be clicked, null.
 */
using Velnelix.ServerResponse;

using System.Collections;

using UnityEngine;

public class PlayerUnitClickHandler :UnitClickHandler
{
	protected override void OnAwake()
	{
		base.OnAwake();
	}

	/// <summary>
	/// Empty so that subclasses such as UnitController can override it and call base.Start().
	/// </summary>
	protected virtual void Start()
	{
	}

	protected override void OnDestroy() {
		base.OnDestroy();
	}

	protected void SetClickedItem(DataUnitList.DataUnitItem unit){
		clickedItemForData = unit;
	}

	protected override IEnumerator unitOnClick() {
		DataUnitList.DataUnitItem unit = (DataUnitList.DataUnitItem)clickedUnitDataItem;
		this.clickedItemForData = unit;
		UnitListManager.FetchUnitDetail(unit, OnFetchDetailCallBack);
		yield break;
	}

	protected void OnFetchDetailCallBack(DataUnitList.DataUnitItem unit){
		if (!CheckIsClickable(unit)) {
			clickedUnitDataItem = null;
			return;
		}
		
		clickedUnitDataItem = CommData.UnitList.unitItems[unit.member_unit_id];
	}
	
	protected virtual bool CheckIsClickable(DataUnitList.DataUnitItem unitData){
		// Protected units can be picked only in the sc_unit and sc_top scenes; in every other
		// scene they are refused.
		if(Application.loadedLevelName != "sc_unit" && Application.loadedLevelName != "sc_top" && unitData.isOnProtect) return false;
		return true;
	}
}
