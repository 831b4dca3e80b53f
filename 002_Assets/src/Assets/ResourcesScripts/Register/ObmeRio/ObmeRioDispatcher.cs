using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 追加されたObmeRioを順番に処理するクラス
/// </summary>
public class ObmeRioDispatcher : MonoBehaviour {
    /// <summary>
    /// 処理待ちのObmeRio
    /// </summary>
    private Queue<ObmeRioParams> obmeRios = new Queue<ObmeRioParams>();
    /// <summary>
    /// 処理中かどうか
    /// </summary>
    private bool isDispatching;

    /// <summary>
    /// ObmeRioを追加する。処理中でなければすぐに開始する
    /// </summary>
    public void AddObmeRio(params ObmeRioParams[] obmeRioParams) {
        foreach(var obmeRio in obmeRioParams) {
            obmeRios.Enqueue(obmeRio);
        }
        if(!isDispatching) {
            StartCoroutine(Dispatch());
        }
    }

    private void OnDisable() {
        //停止したコルーチンは再開しないため、次の追加で処理し直す
        isDispatching = false;
    }

    /// <summary>
    /// 待ち時間を守りながら、ObmeRioを一つずつ処理する
    /// </summary>
    IEnumerator Dispatch() {
        isDispatching = true;
        while(obmeRios.Count > 0) {
            var obmeRio = obmeRios.Dequeue();
            if(obmeRio.delay > 0f) {
                yield return new WaitForSeconds(obmeRio.delay);
            }
            foreach(var target in obmeRio.targets) {
                obmeRio.Execute(target);
            }
            if(obmeRio.waitForSeconds > 0f) {
                yield return new WaitForSeconds(obmeRio.waitForSeconds);
            }
        }
        isDispatching = false;
    }
}
