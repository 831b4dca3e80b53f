/*
 * Sets up a player unit card: it picks the element frame sprite and allows dragging only when the
 * unit has a battleUnit.
 */
using UnityEngine;

namespace Pelsaza.Battle {
public class PlayerUnitController : UnitController {
	protected override void SetupUnitView(DataUnitBase unitData) {
		PlayerUnitView playerUnitView = (PlayerUnitView) unitView;
		playerUnitView.elementFrameSpriteLoader.SetElementFrameSprite(unitData.element_type);
		if(playerUnitView.dragDropItemSwitch != null)
			playerUnitView.dragDropItemSwitch.dragEnable = (battleUnit == null) ? false : true;
	}
}

}
