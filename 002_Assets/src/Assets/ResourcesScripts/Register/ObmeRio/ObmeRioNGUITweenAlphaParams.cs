using UnityEngine;

/// <summary>
/// NGUIのアルファ値をTweenさせる処理のパラメータ
/// </summary>
public class ObmeRioNGUITweenAlphaParams : ObmeRioParams {
    /// <summary>
    /// 開始時のアルファ値
    /// </summary>
    public float from;
    /// <summary>
    /// 終了時のアルファ値
    /// </summary>
    public float to;

    public override void Execute(GameObject target) {
        TweenAlpha tween = TweenAlpha.Begin(target, duration, to);
        tween.from = from;
    }
}
