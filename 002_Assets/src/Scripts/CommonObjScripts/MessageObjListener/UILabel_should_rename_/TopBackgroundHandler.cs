/*
 * Picks language-specific thumbnails at Start by appending the localized lang_flag text to three
 * sprite prefixes; all three sprites must be assigned.
 */
using UnityEngine;

public class TopBackgroundHandler : MonoBehaviour {
	public UISprite quest;
	public UISprite eventquest;
	public UISprite battletower;

	void Start () {
		VerifyTopBgByLang();
	}

	void VerifyTopBgByLang (){
		quest.spriteName = "thumb_quest_"+Localization.instance.Get("lang_flag");
		eventquest.spriteName = "thumb_eventquest_"+Localization.instance.Get("lang_flag");
		battletower.spriteName = "thumb_battletower_"+Localization.instance.Get("lang_flag");
	}
}
