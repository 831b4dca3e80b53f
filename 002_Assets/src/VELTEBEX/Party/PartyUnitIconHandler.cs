/*
 * Holds the unit data for one party slot icon and broadcasts Party.Editor.OnClickPartyUnitIcon
 * with this GameObject when clicked.
 */
using UnityEngine;

[RequireComponent(typeof(UnitIconController))]
public class PartyUnitIconHandler : MessageBehaviour {
	public int			order {
		get;
		set;
	}
	DataUnitBase    dataItem    = null;

	protected void OnClick() {
		Messenger.SendToListeners(new ObjectMessage("Party.Editor.OnClickPartyUnitIcon", gameObject), null);
    }

    public DataUnitBase getUnitData() {
		return dataItem;
	}

	public void setUnitData(DataUnitBase data) {
		dataItem	= data;
	}
}
