/*
 * Turns a label button into an edit/save toggle for the party name. The first click opens
 * nameInput prefilled with the shown name. The second click passes the text to setPartyName and
 * returns to idle on success, or clears the input through reset on failure.
 */
using UnityEngine;

public class ButtonPartyNameHandler : MonoBehaviour {
	enum STATUS {
		IDLE,
		EDIT,
		MAX
	}
	STATUS	status = STATUS.IDLE;
	string[]	btnLabels;
	DataMyProfileShow	dataProfile = null;

	public MQPartyEditor partyEdit;
	public UIInput	nameInput;

	void Awake() {
		// Indexed by (int)STATUS, so IDLE shows the edit key and EDIT the save key; this order
		// must match the enum.
		btnLabels = new string[2];
		btnLabels[0]	= "sc_party_edit_btn";
		btnLabels[1]	= "common_save";
	}

	void Start () {
		nameInput.enabled = false;
	}

	void OnClick() {
		switch (status) {
		 case STATUS.IDLE:
			nameInput.enabled	= true;
			nameInput.isSelected	= true;
			nameInput.value			= nameInput.label.text;
			status 					= STATUS.EDIT;
			break;
		case STATUS.EDIT:
			if (partyEdit.setPartyName(nameInput.value)) {
				nameInput.enabled		= false;
				status					= STATUS.IDLE;
			}
			else {
				reset();
			}
			break;
		}
		gameObject.GetComponent<UILabel>().text = Localization.instance.Get(btnLabels[(int)this.status]);
	}

	public void reset() {
		this.status 	= ButtonPartyNameHandler.STATUS.IDLE;
		nameInput.enabled	= false;
		nameInput.value		= string.Empty;
		if (btnLabels != null) {
			gameObject.GetComponent<UILabel>().text = Localization.instance.Get(btnLabels[(int)this.status]);
		}
	}
}
