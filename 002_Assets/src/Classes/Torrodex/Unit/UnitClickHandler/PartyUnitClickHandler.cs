/*
 * Handles a unit click in the party context: it requests the clicked unit's detail, and once that
 * arrives it swaps in the cached entry keyed by member_unit_id.
 */
using System.Collections;

using UnityEngine;

public class PartyUnitClickHandler :UnitClickHandler
{
	protected override void OnAwake()
	{
		base.OnAwake();
	}
	protected override void OnDestroy() {
		base.OnDestroy();
	}

	protected override IEnumerator unitOnClick() {
		DataUnitList.DataUnitItem unit = (DataUnitList.DataUnitItem)clickedUnitDataItem;
		UnitListManager.FetchUnitDetail(unit, OnFetchUnitDetailCallBack);
		yield break;
	}

	private void OnFetchUnitDetailCallBack(DataUnitList.DataUnitItem unit) {
		clickedUnitDataItem = CommData.UnitList.unitItems[unit.member_unit_id];
	}
}
