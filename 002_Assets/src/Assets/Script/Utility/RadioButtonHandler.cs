/*
 * Keeps one selected button among the child UIButtons, showing only its Background sprite and
 * saving its buttonID to PlayerPrefs under playerPrefsName.
 */
using UnityEngine;

public class RadioButtonHandler : MonoBehaviour {
	
	protected UIButton[] uiButtons;
	
	public string playerPrefsName;
	public string defaultButtonID;
	
	// Use this for initialization
	protected virtual void Start () {
		string buttonID = PlayerPrefs.GetString(playerPrefsName);
		// A missing key reads as an empty string, so defaultButtonID is used the first time.
		if (buttonID == string.Empty) {
			buttonID = defaultButtonID;
		}
	
		uiButtons = transform.GetComponentsInChildren<UIButton>();
		turnOn(buttonID);
	}

	
	protected virtual void turnOn(string btnID) {
	
		
		foreach (UIButton uiButton in uiButtons) {
			// Every child button needs a Background child and a RadioButtonClickHandler, since
			// both results are used without a null check.
			UISprite btnBG = uiButton.transform.Find("Background").GetComponent<UISprite>();;
			RadioButtonClickHandler btnHandler = uiButton.GetComponent<RadioButtonClickHandler>();
			
			if (btnID == btnHandler.buttonID) {
				btnBG.enabled = true;
				PlayerPrefs.SetString(playerPrefsName, btnID);	
			}
			else {
				btnBG.enabled = false;
			}
		}
	}
}
