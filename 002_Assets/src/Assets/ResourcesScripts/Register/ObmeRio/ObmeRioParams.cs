using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ObmeRioDispatcherに渡す処理のパラメータ
/// </summary>
public abstract class ObmeRioParams {
    /// <summary>
    /// 処理名
    /// </summary>
    public string action;
    /// <summary>
    /// 処理させるオブジェクト
    /// </summary>
    public List<GameObject> targets = new List<GameObject>();
    /// <summary>
    /// 処理開始までの待ち時間
    /// </summary>
    public float delay;
    /// <summary>
    /// 処理にかかる時間
    /// </summary>
    public float duration;
    /// <summary>
    /// 次の処理を始めるまでの待ち時間
    /// </summary>
    public float waitForSeconds;

    /// <summary>
    /// 対象オブジェクトに処理を行う
    /// </summary>
    public abstract void Execute(GameObject target);
}
