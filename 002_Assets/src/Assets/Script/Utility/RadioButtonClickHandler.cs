/*
 * On click, asks rootRadioButton to run turnOn with this button's buttonID through SendMessage.
 */
using UnityEngine;

public class RadioButtonClickHandler : ButtonMessageHandler {
	
	public GameObject rootRadioButton;
	
	public string buttonID;

	protected override void OnClick ()
	{
		base.OnClick ();
		rootRadioButton.SendMessage("turnOn", buttonID);
	}
}
