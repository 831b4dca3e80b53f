/*
 * When DownloadManager.DownloadCompleted arrives, picks the next scene: with a valid auth token
 * and a finished registration flag, sc_tutorial or sc_asset_preloader depending on IsTutorialEnd,
 * otherwise unTokenScene.
 */
using UnityEngine;

public class PreDownloadSceneControllerBase : MessageBehaviour {
    protected string unTokenScene = "sc_register";

    protected override void OnAwake()
    {
        base.OnAwake();

        Messenger.RegisterListener(new Listener("DownloadManager.DownloadCompleted", gameObject, "downloadedHandler"));
    }
	
    protected virtual void OnDestroy()
    {
        Messenger.RemoveListener("DownloadManager.DownloadCompleted", gameObject);
    }

    protected void downloadedHandler(Message m)
    {
        if (Velnelix.ServerAccess.APILogin.AuthTokenCheck() && PlayerPrefs.HasKey("RegisterFlowManager_Finish"))
        {
            // GetInt returns 0 for a missing key, so an unset flag also leads to the tutorial.
            if (PlayerPrefs.GetInt("IsTutorialEnd") == 0)
            {
                UnityEngine.Application.LoadLevel("sc_tutorial");
            }
            else
            {
                Application.LoadLevel("sc_asset_preloader");
            }
        }
        else
        {
            Application.LoadLevel(unTokenScene);
        }
    }
}
