/*
 * Toggles the unit-list sort panel: each click sends the opposite of the last known display state
 * and then stores it. Incoming messages update that state and the button label. Listeners exist
 * only while the object is enabled, so a disabled button misses both kinds of update.
 */
using UnityEngine;

public class BtnDisplaySortPanel : MessageBehaviour {
	
	public UILabel btnUILabel;
	
	private bool isDisplayed;
	
	void OnEnable() {
		Messenger.RegisterListener(new Listener("UnitList.SetSortButtonText", gameObject, "setBtnSortText"));
        Messenger.RegisterListener(new Listener("UnitList.SetSortPanelDisplayStatus", gameObject, "setDisplayStatus"));
	}
	
	void OnDisable() {
		Messenger.RemoveListener("UnitList.SetSortButtonText", gameObject);
	    Messenger.RemoveListener("UnitList.SetSortPanelDisplayStatus", gameObject);
	}
	
	void Start() {
		btnUILabel = transform.Find("Label").GetComponent<UILabel>();
	}
	
    private void setDisplayStatus(Message m) {
		isDisplayed = bool.Parse(m.MessageValue);
	}


	private void OnClick () {
		bool displayStatus = !isDisplayed;
		Messenger.SendToListeners(new Message("UnitList.DisplaySortPanel", displayStatus.ToString()));
		isDisplayed = displayStatus;
	}
	
	private void setBtnSortText(Message m) {
		btnUILabel.text = m.MessageValue;
	}
}
