/*
 * Title screen flow: Start sets up AdStorePlugin tracking, the frame rate and the replay button,
 * and a TitleScreen.TouchedTitleScreen message starts the game. Starting sends a member-name
 * request and a time-zone update in sequence, then either loads sc_check_download asynchronously
 * if the opening movie has already played, or hides the title and plays the movie first, loading
 * the scene from its callback.
 */
using System;
using System.Collections;

using Velnelix.RequestParameter;
using Velnelix.ServerAccess;

using UnityEngine;

public class TitleScreenController : MessageBehaviour
{
    public float TouchWaitTime;
    public Transform titleScreen;
    public OpeningMovieController movieController;
    public UIButton btnOpeningMovie;
    public APIMemberName apiMemberName;

    public APIUpdateTimeZone apiUpdateTimeZone;

    public GameObject cleanButtonPrefab;

    protected override void OnAwake()
    {
        Messenger.RegisterListener(new Listener("TitleScreen.TouchedTitleScreen", gameObject, "startGame"));
    }

    // Use this for initialization
    private void Start()
    {
        AdStorePlugin.setConfig("IdentifierForAdvertising", true);
        AdStorePlugin.track("YOUR_ADSTORE_APP_ID", string.Empty, "megamiquest.scheme://");
        AdStorePlugin.setConfig("IdentifierForAdvertising", true);
        AdStorePlugin.track("YOUR_ADSTORE_APP_ID", "YOUR_ADSTORE_KEY", "com.pelsaza.android://");

        NGUIDebug.Log(" ");

        //---------------------------cap fps at 60-------------------------
        Application.targetFrameRate = 60;
        
        InitBtnOpeningMovie();
    }

    private void Update()
    {
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("TitleScreen.TouchedTitleScreen", gameObject);
    }

    private IEnumerator startGame(Message m)
    {
        var paramMemberName = new ParamMemberName();
        paramMemberName.member_name = "test server maintain";
        // Each request finishes before the next one starts, and both complete before the movie
        // check.
        yield return StartCoroutine(apiMemberName.request(paramMemberName));
        yield return StartCoroutine(apiUpdateTimeZone.UpdateTimeZone());

        yield return new WaitForSeconds(0f);

        // The replay path in OnClickOpeningMovie passes no callback, so only this first-time path
        // leads to the scene change.
        if (movieController.IsOpeningMoviePlayed())
        {
            ChangeScene();
        }
        else
        {
            titleScreen.gameObject.SetActive(false);
            this.movieController.PlayMovie(new Action(this.OnPlayMovieCallback));
        }
    }

    private void InitBtnOpeningMovie()
    {
        UIEventListener.Get(btnOpeningMovie.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickOpeningMovie);
        // The replay button is shown only once the opening movie has been played before.
        btnOpeningMovie.gameObject.SetActive(this.movieController.IsOpeningMoviePlayed());
    }

    private void OnClickOpeningMovie(GameObject gameObj)
    {
        movieController.PlayMovie(null);
    }

    private void OnPlayMovieCallback()
    {
        ChangeScene();
    }

    private void ChangeScene()
    {
        Application.LoadLevelAsync("sc_check_download");
    }
}
