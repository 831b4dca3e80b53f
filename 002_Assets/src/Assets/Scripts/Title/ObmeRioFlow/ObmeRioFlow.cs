using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// VelnelixFlowControllerが順番に実行するフローの1ステップ
/// </summary>
public abstract class ObmeRioFlow : MonoBehaviour
{
	/// <summary>ステップ終了時に呼ぶ処理</summary>
	private Action onFinished;

	/// <summary>
	/// ステップを開始する
	/// </summary>
	/// <param name="finished">ステップ終了時に呼ぶ処理</param>
	public void StartAction(Action finished)
	{
		onFinished = finished;
		StartCoroutine(ExtendAction());
	}

	/// <summary>
	/// ステップごとの処理
	/// </summary>
	protected abstract IEnumerator ExtendAction();

	/// <summary>
	/// ステップを終了し、次のステップへ進める
	/// </summary>
	protected void Finished()
	{
		Action finished = onFinished;
		onFinished = null;
		if (finished != null)
		{
			finished();
		}
	}
}
