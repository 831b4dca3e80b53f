/*
 * Protect button: a click broadcasts UnitList.SetProtected with an empty value, and
 * ChangeBtnStatus restyles the button's child label and background.
 */
using UnityEngine;

public class UnitProtectBtnHandler : MessageBehaviour{
	void OnClick(){
		Messenger.SendToListeners(new Message("UnitList.SetProtected", string.Empty), null);
	}

	public void ChangeBtnStatus(string protectStatus){
		UILabel lbl = transform.Find("Label").GetComponent<UILabel>();
		UISprite spr = transform.Find("Background").GetComponent<UISprite>();

		// Only 0 means unprotected here; any other text, null included, shows the protected look.
		if ( protectStatus == "0" ) {					
			lbl.text = Localization.instance.Get("sc_common_lbl_protect");
			spr.spriteName = "btn_orange";
		} else {
			lbl.text = Localization.instance.Get("sc_common_lbl_protected");
			spr.spriteName = "btn_pink";
		}
	}
}
