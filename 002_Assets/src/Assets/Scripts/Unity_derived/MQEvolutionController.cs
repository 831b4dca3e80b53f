/*
 * Adapts the evolution screen controller for the MQ screen. On start it opens the unit list and,
 * only on the first visit, changes to the evolution tip scene. Hiding the unit list or showing the
 * animation panel also sends messages that move or hide the navigation bar, footer and unit count.
 * Errors appear as a queued two-second notice, and finished prefab loads become readiness messages
 * for the movie model and the detail panel.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// MQ版　進化画面用コントローラ
/// </summary>
public class MQEvolutionController : EvolutionController
{
    #region Overrides

    protected override void OnAwake()
    {
        base.OnAwake();
    }

    protected override void Start()
    {
        base.Start();
        // The coroutine runs to its first yield and returns, so displayUnitListPage is called
        // first and the help check happens on the next frame.
        StartCoroutine( displayEvolutionHelp() );
        displayUnitListPage();
    }

    /// <summary>
    /// 進化ヘルプ表示
    /// </summary>
    protected IEnumerator displayEvolutionHelp(){
        yield return null;
        // The key is written after the check whatever its state, so the tip scene is requested
        // only while the key has never been stored.
        if( !PlayerPrefs.HasKey( "First_To_Evolution" ) ) {
            Messenger.SendToListeners (new Message ("Scene.ChangeWithLeaveAnimation", "sc_tipof_evolution"));
        }
        PlayerPrefs.SetString( "First_To_Evolution", "true" );
    }
    #endregion

    protected override void hideUnitListPage()
    {
        base.hideUnitListPage ();
        Messenger.SendToListeners (new Message ("UnitList.SetUnitCountActive", "false"));
        Messenger.SendToListeners (new Message ("CommonUI.NaviBarMoveToTop", "true"));
    }

    protected override void displayEvoContent( bool enable )
    {
        base.displayEvoContent( enable );
    }

    protected virtual void hideEvoContent()
    {
    }

    protected override void displayAnimPanel()
    {
        base.displayAnimPanel();
        Messenger.SendToListeners(new Message("CommonUI.NaviBarMoveToInvisible", "true"));
        Messenger.SendToListeners(new Message("Scene.BottomCommonUIActive", "false"));
    }

    protected override void hideAnimPanel()
    {
        base.hideAnimPanel();
    }

    /// <summary>
    /// 進化完了表示
    /// </summary>
    /// <param name="isDisplay"></param>
    protected override void displayEvoResult(bool isDisplay)
    {
        base.displayEvoResult( isDisplay );
    }

    /// <summary>
    /// Left empty, and the base implementation is not called.
    /// </summary>
    protected override void resetUnitDetail()
    {
    }

    /// <summary>
    /// エラーメッセージ表示
    /// </summary>
    /// <param name="type"></param>
    /// <param name="errorCode"></param>
    protected override void showMessage( string type, string errorCode ){
        // The notice has no title and shows the localized type text directly followed by the
        // localized error code text for two seconds.
        MessageBox.MessageWindowQueue.Enqueue (new MessageBox.Notice {
            titleLabel = string.Empty,
            contentLabel = Localization.instance.Get ( type ) + Localization.instance.Get ( errorCode ),
            duringTime = 2f,
        });
    }

    protected override void onLoadPrefabFinished (Message msg)
    {
        // Base handling runs first; only the two prefab names below produce a readiness message,
        // and other names pass silently.
        base.onLoadPrefabFinished (msg);
        if (msg.MessageValue == "Evolution Model MQ") {
            Messenger.SendToListeners( new Message( "Evolution.OnMovieModelIsReady" ));
        } else if (msg.MessageValue == "Evolution Detail Panel") {
            Messenger.SendToListeners( new Message( "Evolution.OnDetailPanelIsReady" ));
        }
    }
}
