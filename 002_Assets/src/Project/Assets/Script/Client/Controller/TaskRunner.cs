using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Task を順番に実行する。失敗したらそこで止める。
/// </summary>
public class TaskRunner : MonoBehaviour
{
	private static TaskRunner _instance;

	public static TaskRunner instance
	{
		get {
			if (_instance == null) {
				GameObject runnerObject = new GameObject ("TaskRunner");
				DaemonManager.Add (runnerObject);
				_instance = runnerObject.AddComponent<TaskRunner> ();
			}
			return _instance;
		}
	}

	private GameObject[] tasks;
	private Action onDone;
	private Action<string> onFailed;

	/// <summary>
	/// 実行するタスク(Task の付いた GameObject)を並べる
	/// </summary>
	public TaskRunner Enqueue (GameObject[] tasks)
	{
		this.tasks = tasks;
		onDone = null;
		onFailed = null;
		return this;
	}

	/// <summary>
	/// 全て成功した時に呼ぶ
	/// </summary>
	public TaskRunner Done (Action onDone)
	{
		this.onDone = onDone;
		return this;
	}

	/// <summary>
	/// 失敗した時にエラーコードを渡して呼ぶ
	/// </summary>
	public TaskRunner Failed (Action<string> onFailed)
	{
		this.onFailed = onFailed;
		return this;
	}

	public void Run ()
	{
		StartCoroutine (execute (tasks, onDone, onFailed));
	}

	private IEnumerator execute (GameObject[] tasks, Action onDone, Action<string> onFailed)
	{
		foreach (GameObject taskObject in tasks) {
			Task task = taskObject.GetComponent<Task> ();
			yield return StartCoroutine (task.execute ());
			if (!task.isComplete) {
				if (onFailed != null) {
					onFailed (task.errorCode);
				}
				yield break;
			}
		}
		if (onDone != null) {
			onDone ();
		}
	}
}
