using UnityEngine;

/// <summary>
/// シナリオ(演者・背景・台詞)を表示する処理のパラメータ
/// </summary>
public class ObmeRioSetScenarioContentParams : ObmeRioParams {
    /// <summary>
    /// 演者の画像名
    /// </summary>
    public string performerImage;
    /// <summary>
    /// 演者名
    /// </summary>
    public string performerName;
    /// <summary>
    /// 背景の画像名
    /// </summary>
    public string backgroundImage;
    /// <summary>
    /// 台詞
    /// </summary>
    public string dialog;
    /// <summary>
    /// 画像を端末内から読み込むか(falseならアセットバンドルから)
    /// </summary>
    public bool isLocalStorage = true;

    public override void Execute(GameObject target) {
        target.GetComponent<ScenarioContentHandler>().SetScenarioContent(
            performerImage, performerName, dialog, backgroundImage, isLocalStorage);
    }
}
