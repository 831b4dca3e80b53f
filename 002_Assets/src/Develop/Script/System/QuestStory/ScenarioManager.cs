using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Velnelix.RequestParameter.QuestStory;
using Velnelix.ServerAccess;
using Velnelix.ServerResponse;

/// <summary>
/// クエストのシナリオをサーバから取得して再生する
/// </summary>
public class ScenarioManager : MessageBehaviour {
    /// <summary>
    /// シナリオのメインオブジェクト(デフォルトでは非表示にしておく)
    /// </summary>
    public GameObject scenarioObject;
    /// <summary>
    /// アクション割り振りオブジェクト
    /// </summary>
    public ObmeRioDispatcher actionDispatcher;
    /// <summary>
    /// シナリオ取得API
    /// </summary>
    public APIScenario apiScenario;

    /// <summary>
    /// 再生待ちのシナリオ
    /// </summary>
    private List<ObmeRioSetScenarioContentParams> scenarios = new List<ObmeRioSetScenarioContentParams>();
    /// <summary>
    /// 現在のステップ
    /// </summary>
    private int currentStep;
    private bool isPlaying;

    protected override void OnAwake() {
        if (actionDispatcher == null) {
            actionDispatcher = gameObject.GetComponent<ObmeRioDispatcher>();
        }
        if (actionDispatcher == null) {
            actionDispatcher = gameObject.AddComponent<ObmeRioDispatcher>();
        }
        if (apiScenario == null) {
            apiScenario = gameObject.GetComponent<APIScenario>();
        }
        if (apiScenario == null) {
            apiScenario = gameObject.AddComponent<APIScenario>();
        }
        Messenger.RegisterListener(new Listener("QuestStory.PlayScenario", gameObject, "nextScenario"));
        scenarioObject.SetActive(false);
    }

    private void OnDestroy() {
        Messenger.RemoveListener("QuestStory.PlayScenario", gameObject);
    }

    /// <summary>
    /// シナリオを取得して再生待ちに追加する
    /// </summary>
    public IEnumerator fetchScenario(ParamScenario param) {
        yield return StartCoroutine(apiScenario.request(param));

        if (!apiScenario.hasScenario || apiScenario.dataScenario == null || apiScenario.dataScenario.items == null) {
            yield break;
        }

        foreach (DataScenario.Item item in apiScenario.dataScenario.items) {
            addScenario(item);
        }
    }

    /// <summary>
    /// 再生待ちのシナリオを再生する
    /// </summary>
    public void playScenario() {
        if (isPlaying || scenarios.Count == 0) {
            return;
        }
        isPlaying = true;
        currentStep = 0;
        scenarioObject.SetActive(true);
        Messenger.SendToListeners(new Message("QuestStory.ShowScenario", bool.TrueString));
        nextScenario(null);
    }

    /// <summary>
    /// 次のシナリオへ
    /// </summary>
    private void nextScenario(Message m) {
        if (!isPlaying) {
            return;
        }
        if (currentStep >= scenarios.Count) {
            scenarioFinished();
            return;
        }
        actionDispatcher.AddObmeRio(scenarios[currentStep]);
        currentStep++;
    }

    /// <summary>
    /// 終了時の処理
    /// </summary>
    private void scenarioFinished() {
        isPlaying = false;
        scenarios.Clear();
        currentStep = 0;
        Messenger.SendToListeners(new Message("QuestStory.ShowScenario", bool.FalseString));
        scenarioObject.SetActive(false);
    }

    /// <summary>
    /// シナリオの1コマを再生待ちに追加する
    /// </summary>
    private void addScenario(DataScenario.Item item) {
        var setScenario = new ObmeRioSetScenarioContentParams();
        setScenario.action = "ObmeRioSetScenarioContent";
        if (item.performer != null) {
            setScenario.performerImage = item.performer.performerImageName;
        }
        if (item.message_box != null) {
            setScenario.performerName = item.message_box.name;
            setScenario.dialog = item.message_box.message;
        }
        if (item.scene != null) {
            setScenario.backgroundImage = item.scene.backgroundImageName;
        }
        setScenario.targets.Add(scenarioObject);
        setScenario.isLocalStorage = false;
        scenarios.Add(setScenario);
    }
}
