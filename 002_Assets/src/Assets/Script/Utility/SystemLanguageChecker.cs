/*
 * On awake, if no "SystemLanguage" value is saved yet, picks the device language, saves it, and
 * announces it to listeners and to the Localization system.
 */
using UnityEngine;

/// <summary>
/// check System Language. MonoBehaviourMessageOption support.
/// </summary>
public class SystemLanguageChecker : MessageBehaviour {

	protected override void OnAwake() {
		string lang = PlayerPrefs.GetString("SystemLanguage", string.Empty);
		if (string.IsNullOrEmpty(lang)){
			SetLang();
		}
	}
	
	private void SetLang() {
		
		string lang = string.Empty;
		
		// Only Chinese, English and Japanese are kept as they are; any other language, such as
		// French, becomes "English".
		switch (Application.systemLanguage) {
		case SystemLanguage.Chinese:
		case SystemLanguage.English:
		case SystemLanguage.Japanese:
			lang = Application.systemLanguage.ToString();
			break;
		default:
			lang = SystemLanguage.English.ToString();
			break;
		}
		
		PlayerPrefs.SetString("SystemLanguage", lang);
		Messenger.SendToListeners(new Message("GameSettings.SetLanguageBase", lang), null);
		
		// for Localize in L10n.xml file.
		PlayerPrefs.SetString("Language", lang);
		Localization.instance.currentLanguage = lang;
	}
}
