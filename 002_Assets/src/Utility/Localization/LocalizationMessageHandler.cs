/*
 * Switches the game language when a "GameSettings.SetLanguage" or "GameSettings.SetLanguageBase"
 * message arrives. Both paths run the ChangeLang coroutine, which maps the language name to a
 * locale code, sends that code through apiLang and waits for the request to finish. It then drops
 * data versions, several PlayerPrefs caches and static CommData caches, and sets Localization's
 * current language. Only the SetLanguage path goes on to show a confirmation box. Confirming that
 * box destroys every GameObject and loads the "sc_check_download" scene.
 */
using UnityEngine;
using System.Collections;
using Velnelix.ServerAccess;

public class LocalizationMessageHandler : MessageBehaviour {
		public APILanguage apiLang;

		/// <summary>
		/// Locale code last sent to the server; it is overwritten on every change and falls back to
		/// "en_US".
		/// </summary>
		private string sendLang = "en_US";

		protected override void OnAwake() {
				Messenger.RegisterListener(new Listener("GameSettings.SetLanguage", gameObject, "ChangeLanguage"));
				Messenger.RegisterListener(new Listener("GameSettings.SetLanguageBase", gameObject, "ChangeLanguageBase"));
		}

		private void OnDestroy() {
				Messenger.RemoveListener("GameSettings.SetLanguage", gameObject);
				Messenger.RemoveListener("GameSettings.SetLanguageBase", gameObject);
		}

		/// <summary>
		/// Base variant: it changes the language without showing the restart message box.
		/// </summary>
		private void ChangeLanguageBase(Message m)
		{
			string language = m.MessageValue;
			StartCoroutine(ChangeLang(false, language));
		}

		private void ChangeLanguage(Message m)
		{
				string language = m.MessageValue;

				StartCoroutine(ChangeLang(true, language));

		}

		private IEnumerator ChangeLang(bool useMsg, string language)
		{
            // Only "Chinese" and "Japanese" get their own codes. Any other name, including an
            // unknown one, is sent as "en_US". For example "Japanese" becomes "ja_JP".
            switch (language)
            {
                case "Chinese":
                    sendLang = "zh_TW";
                    break;
                case "Japanese":
                    sendLang = "ja_JP";
                    break;
                default:
                    sendLang = "en_US";
                    break;
            }
            // The cache clearing below waits until the language request completes, so cached data
            // is dropped only after the server side has switched.
            yield return StartCoroutine(apiLang.request(new object[] { sendLang }));
            
            DataVersionManager.CleanAllDataVersion();
            // Clear PlayerPrefs Cache
            PlayerPrefs.DeleteKey(LocalStorage<DataLeaderSkillLabelInfoList>.StorageKey);
            PlayerPrefs.DeleteKey(LocalStorage<DataSkillList>.StorageKey);
            PlayerPrefs.DeleteKey(LocalStorage<DataMasterHonorList>.StorageKey);
            PlayerPrefs.DeleteKey(LocalStorage<DataEquipmentList>.StorageKey);

            PlayerPrefs.DeleteKey("velnelix_playerprefs_key_master_units_cache");

            // Clear Static Cache Data
            CommData.SkillList = null;
            CommData.LeaderSkillLabelInfoList = null;
            CommData.MasterUnitFriendly = null;
            CommData.HonorList = null;
			CommData.eqptList = null;
            CommData.CachedUnits.Clear();

			// The raw language name is stored, not the locale code.
			Localization.instance.currentLanguage = language;
			if (useMsg)
			{
				messageWin(language);
			}
		}

		void messageWin(string language)
		{
			MessageBox.OneClick onec = new MessageBox.OneClick()
			{
				titleLabel = Localization.instance.Get("sc_basement_msg_title_chang_language"),
		        contentLabel = Localization.instance.Get("sc_basement_msg_content_chang_language"),
		        confirmButtonLabel = "OK",
				OnConfirmButtonClicked = delegate() {

					clearAllGameObjects();

					// Sets the language again after every object is destroyed, just before the
					// scene loads.
					Localization.instance.currentLanguage = language;
	                Application.LoadLevel( "sc_check_download" );
		        },
		        OnConfirmButtonTweenFinished = delegate() {
		        }
			};
			onec.Display();

		}

		/// <summary>
		/// Finds every GameObject, including this handler's own, and removes each one from
		/// DaemonManager before destroying it.
		/// </summary>
		void clearAllGameObjects(){
			GameObject[] objects = (GameObject[])FindObjectsOfType(typeof(GameObject));
			foreach (var item in objects)
			{
				DaemonManager.Remove(item);
				Object.Destroy(item);
			}
		}
}
