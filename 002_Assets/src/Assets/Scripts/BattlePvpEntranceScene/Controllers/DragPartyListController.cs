/*
 * After the base repositioning, broadcasts the centred child's name, parsed as an integer, as the
 * slid slot.
 */
using UnityEngine;

public class DragPartyListController : EndlessDragController {

	protected override void OnCenterChanged() {
		base.OnCenterChanged();
		int partyIndex = int.Parse(this.centerOnChild.centeredObject.name);
		MessageManager.Send("BattlePvpEntrance.PartySlided", partyIndex.ToString());
	}
}
