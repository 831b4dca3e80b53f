/*
 * Shows the "on" sprite when the selected unit's on_protect is "1" and "off" otherwise, listening
 * only while the button is enabled.
 */
using UnityEngine;

public class SetProtectedButtonState : ButtonSpriteHandler
{
	private void OnEnable() {
		MessageManager.Instance.RegisterListener(new Listener("UnitList.Selected", this.gameObject, "initButtonState"));
	}
		
	private void OnDisable() {
		MessageManager.Instance.RemoveListener("UnitList.Selected", this.gameObject);
	}

	private void initButtonState(ObjectMessage objMsg){
		DataUnitBase unit = (DataUnitBase)objMsg.obj;
		setSprite(unit.on_protect == "1" ? "on" : "off");	
	}
}
