using UnityEngine;

public class RadioButtonEnableHandler : RadioButtonHandler {
	
	/// <summary>
	/// judge which one should be turn on
	/// </summary>
	/// <param name='btnID'>
	/// Button I.
	/// </param>
	protected override void turnOn(string btnID) {
		
		foreach (UIButton uiButton in uiButtons) {
			RadioButtonClickHandler btnHandler = uiButton.GetComponent<RadioButtonClickHandler>();
			// Hover is cleared before the state changes.
			uiButton.OnHover(false);
			// The chosen button is disabled and all others enabled, so the current choice cannot
			// be clicked again.
			uiButton.isEnabled = btnID != btnHandler.buttonID;	
			
			if (uiButton.isEnabled == false) {
				// The choice is saved only when some button matches btnID.
				PlayerPrefs.SetString(playerPrefsName, btnID);	
			}
		}
		
	}
}
