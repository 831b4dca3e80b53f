/*
 * Plays the tutorial dialog sequence. OnAwake listens for "QuestStory.PlayScenario", hides
 * scenarioObject and builds the lines. Start plays the BGM and, behind the connecting dialog,
 * preloads the performer images for indices 0 to 24 and both backgrounds. It then shows the
 * scenario and plays the first line. Each later message dispatches the next line, and after the
 * last one tutorialFinished loads the next scene. VELNELIX.GAME.isFinishedTutorial decides which
 * lines are built: 0 to 7 before the battle tutorial, 9 to 24 after it.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Velnelix.ServerResponse;
/// <summary>
/// チュートリアル内容を管理するスクリプト
/// </summary>
public class TutorialManager : MessageBehaviour {
    /// <summary>
    /// バトルのチュートリアルを指定のステップへ進めるメッセージ
    /// </summary>
    public const string MSG_RunStep = "TutorialManager.MSG_RunStep";
    /// <summary>
    /// バトルのチュートリアルのステップ
    /// </summary>
    public enum TutorialSteps {
        Turn_1_Step_3,
        Turn_1_Step_4,
        Turn_1_Step_6,
        Turn_1_Step_10,
        Turn_2_Step_7,
        Turn_2_Step_8,
        Turn_3_Step_3,
        Turn_4_Step_1,
        Turn_4_Step_3,
        Turn_4_Step_4,
        Turn_4_Step_5
    }
    /// <summary>
    /// シナリオのメインオブジェクト(デフォルトでは非表示にしておく)
    /// </summary>
    public GameObject scenarioObject;
    /// <summary>
    /// アクション割り振りオブジェクト
    /// </summary>
    public ObmeRioDispatcher actionDispatcher;
    /// <summary>
    /// 現在のステップ
    /// </summary>
    private int currentStep;
    /// <summary>
    /// チュートリアルセリフ格納用コレクション
    /// </summary>
    private List<ObmeRioSetScenarioContentParams> tutorials =
        new List<ObmeRioSetScenarioContentParams>();

    /// <summary>
    /// The listener and the tutorial list are set up here, before Start runs. OnDestroy removes the
    /// listener.
    /// </summary>
    protected override void OnAwake() {
        Messenger.RegisterListener(
            new Listener(
                "QuestStory.PlayScenario",
                gameObject,
                "playTutorial"));
        scenarioObject.SetActive(false);
        generateTutorials();
    }

    private void OnDestroy() {
        Messenger.RemoveListener(
            "QuestStory.PlayScenario",
            gameObject);
    }

    /// <summary>
    /// 開始時の処理
    /// </summary>
    /// <returns></returns>
    IEnumerator Start() {
        //BGMスタート
        AudioCenter.player.PlayBGM("scenario");

        var preload = GetComponent<ScenarioBundlePreLoad>();
        if(preload == null) {
            preload = gameObject.AddComponent<ScenarioBundlePreLoad>();
        }

        Messenger.SendToListeners(
            new Message(
                "Request.DisplayConnectingDialog",
                bool.TrueString),
            null);

        // Uses the same image naming as addScenario, so index 3 loads GetPerformerImageName(3) +
        // "_" + GetFeel(3). All 25 indices are loaded whichever half of the tutorial is built.
        for(int i = 0; i < 25; i++) {
            yield return StartCoroutine(
                preload.Execute(
                    GetPerformerImageName(i) + "_" + GetFeel(i),
                    ScenarioBundlePreLoad.TextureType.Preformer));
        }

        // These are the two names that GetBackgroundImageName can return.
        yield return StartCoroutine(
            preload.Execute(
                "MissionBg_000001",
                ScenarioBundlePreLoad.TextureType.Background));

        yield return StartCoroutine(
            preload.Execute(
                "MissionBg_010101",
                ScenarioBundlePreLoad.TextureType.Background));

        Messenger.SendToListeners(
            new Message(
                "Request.DisplayConnectingDialog",
                bool.FalseString),
            null);
        scenarioObject.SetActive(true);
        playTutorial(null);
    }

    /// <summary>
    /// チュートリアルを再生する
    /// </summary>
    /// <param name="m"></param>
    private void playTutorial(Message m) {
        // currentStep goes up only after a line is dispatched. With 8 lines, the first 8 calls
        // dispatch lines and the 9th ends the tutorial.
        if(currentStep >= tutorials.Count) {
            tutorialFinished();
        } else {
            actionDispatcher.AddObmeRio(tutorials[currentStep]);
            currentStep++;
        }
    }

    /// <summary>
    /// チュートリアル用データを作る
    /// </summary>
    private void generateTutorials() {

        // The player name is read from the stored DataRegister. Each localized line gets the name,
        // wrapped in the NGUI color tags [FFD653] and [-], in place of {0}.
        string playerName =
            LocalStorage<DataRegister>.LoadFromJson().item.member_name;
        string message = string.Empty;
        int startCount;
        int endCount;
        if(VELNELIX.GAME.isFinishedTutorial) {
            startCount = 9;
            endCount = 25;
        } else {
            startCount = 0;
            endCount = 8;
        }
        for(int i = startCount; i < endCount; i++) {
            message = string.Format(
                ("tutorial_" + i).Localize(),
                "[FFD653]" + playerName + "[-]");
            addScenario(i, message);
        }
    }

    /// <summary>
    /// チュートリアルを追加する
    /// </summary>
    /// <param name="index">要素番号</param>
    /// <param name="dialog">対談</param>
    private void addScenario(int index, string dialog) {
        var setScenario = new ObmeRioSetScenarioContentParams();
        setScenario.action = "ObmeRioSetScenarioContent";
        // For example, index 13 gives "senior_m_" followed by feelingImageSuffixes[5].
        setScenario.performerImage =
            GetPerformerImageName(index) + "_" + GetFeel(index);
        setScenario.performerName = GetPerformerName(index);
        setScenario.backgroundImage = GetBackgroundImageName(index);
        setScenario.dialog = dialog;
        setScenario.targets.Add(scenarioObject);
        setScenario.isLocalStorage = false;
        tutorials.Add(setScenario);
    }

    /// <summary>
    /// 終了時の処理
    /// </summary>
    private void tutorialFinished() {
        // After the second half, it saves IsTutorialEnd = 1, sends the "tutorial" ad event and
        // loads sc_asset_preloader. After the first half, it loads sc_battle_quest.
        if(VELNELIX.GAME.isFinishedTutorial) {
            PlayerPrefs.SetInt("IsTutorialEnd", 1);
            AdStorePlugin.doEvent(
                "YOUR_ADSTORE_APP_ID",
                "YOUR_ADSTORE_CV_ID",
                "tutorial");
            Application.LoadLevel("sc_asset_preloader");
        } else {
            Application.LoadLevel("sc_battle_quest");
        }

    }

    /// <summary>
    /// Indices 9, 10 and 22 to 25 use MissionBg_010101; every other index uses MissionBg_000001.
    /// </summary>
    private string GetBackgroundImageName(int index) {
        switch(index) {
            case 22:
            case 23:
            case 24:
            case 25:
            case 9:
            case 10:
                return "MissionBg_010101";
            default:
                return "MissionBg_000001";
        }
    }

    /// <summary>
    /// Indices 13, 15, 16, 18, 19 and 20 show senior_m; all others show momona.
    /// </summary>
    private string GetPerformerImageName(int index) {
        switch(index) {
            case 13:
            case 15:
            case 16:
            case 18:
            case 19:
            case 20:
                return "senior_m";
            default:
                return "momona";
        }
    }

    /// <summary>
    /// Indices 0, 1 and 13 show "???", and the senior_m indices other than 13 show the localized
    /// "gabriel". Everything else shows "fairy_momo", so index 13 pairs the senior_m image with the
    /// "???" name.
    /// </summary>
    private string GetPerformerName(int index) {
        switch(index) {
            case 13:
            case 0:
            case 1:
                return "???";
            case 15:
            case 16:
            case 18:
            case 19:
            case 20:
                return "gabriel".Localize();
            default:
                return "fairy_momo".Localize();
        }
    }

    /// <summary>
    /// Picks the feeling suffix appended to the performer image; for example, 14 and 17 use suffix
    /// 8. Indices not listed use suffix 0.
    /// </summary>
    private string GetFeel(int index) {
        switch(index) {
            case 0:
            case 18:
            case 21:
                return DataScenario.feelingImageSuffixes[0];
            case 3:
                return DataScenario.feelingImageSuffixes[3];
            case 6:
                return DataScenario.feelingImageSuffixes[4];
            case 7:
            case 13:
            case 15:
            case 19:
                return DataScenario.feelingImageSuffixes[5];
            case 2:
            case 4:
            case 5:
            case 8:
            case 10:
            case 11:
            case 16:
            case 20:
            case 22:
            case 23:
            case 24:
                return DataScenario.feelingImageSuffixes[6];
            case 1:
            case 9:
            case 12:
            case 25:
                return DataScenario.feelingImageSuffixes[4];
            case 14:
            case 17:
                return DataScenario.feelingImageSuffixes[8];
            default:
                return DataScenario.feelingImageSuffixes[0];
        }
    }
}
