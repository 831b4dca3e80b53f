/*
 * Unit-screen click handler. On start it turns on the common UI and sends the member's info. On a
 * click it shows the unit in the gallery, records it and fetches its detail; it then publishes the
 * unit as selected, together with its profile and equipment bonus values.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class UnitController : PlayerUnitClickHandler
{
	protected override void Start(){
		base.Start();
		Messenger.SendToListeners(new Message("Scene.CommonUIActive", Boolean.TrueString));
		Messenger.SendToListeners(new ObjectMessage("CommonUI.UpdateInfo", CommData.MemberMe.item));
	}

	protected override IEnumerator unitOnClick() {
		DataUnitList.DataUnitItem unit = (DataUnitList.DataUnitItem)clickedUnitDataItem;
		DataUnitList.DataUnitItem unit_pool = (DataUnitList.DataUnitItem)clickedUnitDataItem;

		foreach(DataUnitList.DataUnitItem item_ in CommData.CachedUnits.Values )
		{
			if (item_.unit_id == unit.unit_id) unit_pool = unit;
		}
		Messenger.SendToListeners(new ObjectMessage("UnitList.GallerySetDetail", unit_pool));
		SetClickedItem(unit);
		
		UnitListManager.FetchUnitDetail(unit, FetchUnitDetailCallBack);
		yield break;
	}

	private void FetchUnitDetailCallBack(DataUnitList.DataUnitItem unit){
		clickedUnitDataItem = CommData.UnitList.unitItems[unit.member_unit_id];

		// Stops here if the cache has no entry for the unit, so no selection messages are sent.
		if (clickedUnitDataItem == null) {
			return;
		}

		Messenger.SendToListeners(new ObjectMessage("UnitList.Selected",clickedUnitDataItem));
		Messenger.SendToListeners(new Message("UnitList.DisplayProfile","true"));
		DataUnitBase unit2 = (DataUnitBase)clickedUnitDataItem;

        // Totals are calculated before SetEqptAddValue is sent, so listeners receive the updated
        // values.
        unit2.CalculateTotalEquipmentValue(true);
        Messenger.SendToListeners(new ObjectMessage("UnitList.SetEqptAddValue",unit2));

    }
}
