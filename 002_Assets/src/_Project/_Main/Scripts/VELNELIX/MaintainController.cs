/*
 * Shows a page in a web view, using the URL stored in PlayerPrefs under MaintainUrl. The page is
 * fetched with WWW, sending a language header and, when basic info is loaded, a master-version
 * header, and is then handed to the web view as an HTML string. A failed fetch, or a close or
 * jump_app_top message from the page, hides the connecting dialog, tears down the web view and
 * loads the opening scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class MaintainController : MonoBehaviour {
	private string currentURL = string.Empty;
	private const string HTTP_HEADER_TOKEN = "X-ACCESS-TOKEN";
	private const string HTTP_HEADER_APP_VERSION = "X-VELNELIX-APPLICATION-VERSION";
	private const string HTTP_HEADER_VELNELIX_MASTER_VERSION = "X-VELNELIX-MASTER-VERSION";
	private const string HTTP_HEADER_LANG = "X-Lang";
	
	public UniWebView uniWebView;
	
	private void Awake () {
		currentURL = PlayerPrefs.GetString("MaintainUrl");
		uniWebView.OnLoadBegin += new UniWebView.LoadBeginDelegate(
				(UniWebView webView, string loadingUrl) => {MessageManager.Instance.SendToListeners(new Message("Request.DisplayConnectingDialog", "true"));}
			);
		uniWebView.OnLoadComplete += new UniWebView.LoadCompleteDelegate(
				(UniWebView webView, bool success, string errorMessage) => {MessageManager.Instance.SendToListeners(new Message("Request.DisplayConnectingDialog", "false"));}
			);
		uniWebView.OnReceivedMessage += OnReceivedMessage;
		StartCoroutine(ExecuteLoadURL(currentURL));
	}
	
	private void Update () {
        // Pressing A destroys every object except _GlobalComponent and loads the opening scene.
        if (Input.GetKeyUp(KeyCode.A))
        {
            DeleteAllGameObject();
            Application.LoadLevel("sc_opening_screen");
        }
	}


	private IEnumerator ExecuteLoadURL(string url) {
		Debug.Log("execute load url ? "+url);
		MessageManager.Instance.SendToListeners(new Message("Request.DisplayConnectingDialog", "true"));
		WWW www = GetWWW(url);

		yield return www;
		
		Debug.Log("www.error ? "+www.error);
		if(www.isDone && string.IsNullOrEmpty(www.error)) {
			Debug.Log("done");
			// The URL is passed as the base URL, so relative links in the fetched HTML resolve
			// against it.
			uniWebView.LoadHTMLString(www.text, url);
		} else {
			BackToOpeningScreen();
		}
	}
	
	private WWW GetWWW(string url, WWWForm param = null)
	{
		
      
		Hashtable headers = new Hashtable();
		Hashtable langs = new Hashtable();
		// The stored SystemLanguage name selects the locale code; for example, "Chinese" sends
		// "zh_TW".
		langs["Japanese"] = "ja_JP";
		langs["Chinese"] = "zh_TW";
		langs["English"] = "en_US";
		
		headers[HTTP_HEADER_LANG] = langs[PlayerPrefs.GetString("SystemLanguage")];
		if (Velnelix.ServerResponse.DataBasicInfo.Instance != null) {
		    headers[HTTP_HEADER_VELNELIX_MASTER_VERSION] = Velnelix.ServerResponse.DataBasicInfo.Instance.item.master_version.ToString();
		}
		
        // Converts the Hashtable into the string dictionary the WWW constructor takes. With null
        // post data, WWW issues a GET request.
        return new WWW (url, null, headers.Cast<DictionaryEntry>().ToDictionary(kvp => kvp.Key.ToString(),  kvp => kvp.Value.ToString()));
    }

    protected void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) {
		if (message.path == "close" || message.path == "jump_app_top") {
        	BackToOpeningScreen();
		}
    }
	
	private void BackToOpeningScreen() {
        MessageManager.Instance.SendToListeners(new Message("Request.DisplayConnectingDialog", "false"));
        CloseWebView();
        Application.LoadLevel("sc_opening_screen");
	}
	
	private void DeleteAllGameObject()
	{
	     
      var allGameObjects = (GameObject[]) UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
            foreach (GameObject go in allGameObjects){
              // Every other object, this controller included, is destroyed at the end of the
              // frame.
              if(go.name != "_GlobalComponent")
              UnityEngine.Object.Destroy(go);
            }
  
	}
	//释放资源
	private void CloseWebView() {
		uniWebView.Stop();
		uniWebView.Hide();
		uniWebView.OnReceivedMessage -= OnReceivedMessage;
		UnityEngine.Object.Destroy(uniWebView);
		uniWebView = null;
	}
}
