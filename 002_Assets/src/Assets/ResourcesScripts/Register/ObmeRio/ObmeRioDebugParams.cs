using UnityEngine;

/// <summary>
/// 処理の実行をログに出すだけのパラメータ(動作確認用)
/// </summary>
public class ObmeRioDebugParams : ObmeRioParams {
    public override void Execute(GameObject target) {
        Debug.Log(string.Format(
            "{0} target={1} delay={2} duration={3} waitForSeconds={4}",
            action, target.name, delay, duration, waitForSeconds));
    }
}
