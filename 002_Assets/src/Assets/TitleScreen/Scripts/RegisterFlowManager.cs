/*
 * Controls the registration flow on the title screen. When the flow ends, it writes the
 * "RegisterFlowManager_Finish" key to PlayerPrefs, stops the BGM and loads sc_tutorial.
 * SceneChange loads the scene named in a message. OnDestroy removes both listeners, and skips this
 * if MessageManager no longer exists.
 */
using UnityEngine;
using Velnelix.ServerResponse;
using static DataMemberPartyList;

/// <summary>
/// タイトル画面のここから先の操作を
/// コントロールするクラス
/// </summary>
public class RegisterFlowManager : VelnelixFlowController {
    private void OnDestroy() {
        if(MessageManager.Instance == null) {
            return;
        }
        MessageManager.Instance.RemoveListener(
            "TitleScreen.SetPlayerName",
            gameObject);
        MessageManager.Instance.RemoveListener(
            "Scene.Change",
            gameObject);
    }
    protected override void FlowFinished() {
        //Finish
        Debug.Log("Flow finished !!");
        PlayerPrefs.SetString("RegisterFlowManager_Finish", string.Empty);
        AudioCenter.player.StopBGM();
        Application.LoadLevel("sc_tutorial");
    }

    private void SceneChange(Message m) {
        string sceneName = m.MessageValue;
        Application.LoadLevel(sceneName);
    }
}
