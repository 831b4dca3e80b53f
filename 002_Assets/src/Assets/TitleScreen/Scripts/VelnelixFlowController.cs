using UnityEngine;

/// <summary>
/// ObmeRioFlowを順番に実行し、
/// 全て終わったらFlowFinishedを呼ぶクラス
/// </summary>
public abstract class VelnelixFlowController : MonoBehaviour {
    /// <summary>
    /// 実行するフロー(実行順)
    /// </summary>
    public ObmeRioFlow[] flows;
    /// <summary>
    /// 次に実行するフローの番号
    /// </summary>
    private int currentFlow;

    private void Start() {
        NextFlow();
    }

    /// <summary>
    /// 次のフローを開始する。全て終わっていればFlowFinishedを呼ぶ
    /// </summary>
    private void NextFlow() {
        if(currentFlow >= flows.Length) {
            FlowFinished();
            return;
        }
        flows[currentFlow++].StartAction(NextFlow);
    }

    /// <summary>
    /// 全てのフローが終わったときの処理
    /// </summary>
    protected abstract void FlowFinished();
}
