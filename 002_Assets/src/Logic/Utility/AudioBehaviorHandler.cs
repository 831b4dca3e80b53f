/*
 * Runs the attached AudioBehavior when the Unity callback chosen in methodName fires, after Awake
 * has made sure the audio player is ready.
 */
using UnityEngine;

/// <summary>
/// 音効用のビヘイビアハンドラーです。
/// </summary>
public class AudioBehaviorHandler : BuildInMethodListener {

	/// <summary>
	/// 音效のビヘイビアです。
	/// </summary>
	[HideInInspector]
	public AudioBehavior audioBehavior;

	protected override void Awake()
	{
		base.Awake();

		AudioCenter.player.IsReady();
	}

	/// <summary>
	/// 由BuildInMethodListener调用本方法来进行处理。
	/// </summary>
	protected override void Process()
	{
		if(audioBehavior != null)
		{
			audioBehavior.Execute();
		}
	}

}
