using UnityEngine;

/// <summary>
/// タイトル画面のシナリオ(台詞)を表示する処理のパラメータ
/// </summary>
public class ObmeRioSetTitleScenarioContentParams : ObmeRioParams {
    /// <summary>
    /// 台詞
    /// </summary>
    public string dialog;

    public override void Execute(GameObject target) {
        target.GetComponent<TitleScenarioContentHandler>().setScenarioContent(this);
    }
}
