/*
 * A component form of AudioBehavior that keeps its action, sound name and volume on itself and
 * fires when BuildInMethodListener's chosen callback runs. Awake resolves soundName to an AudioRes
 * constant's value once. Start readies the player before base.Start, so a listener set to "Start"
 * sends its message only after MasterAudio exists. Process dispatches to the protected method
 * named by actionName, which posts the matching AudioCenter.* message.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using Constants;

/// <summary>
/// 音效methodリスナー。
/// </summary>
public class AudioMethodListener : BuildInMethodListener {

	/// <summary>
	/// アクション名。
	/// </summary>
	[HideInInspector]
	public string actionName;

	/// <summary>
	/// 音效名。
	/// </summary>
	[HideInInspector]
	public string soundName;

	/// <summary>
	/// 音量。
	/// </summary>
	[HideInInspector]
	public float volume;

	/// <summary>
	/// 実際のSoundNameです。
	/// </summary>
	protected string finalSoundName;

	/// <summary>
	/// 全部のアクションです。
	/// </summary>
	public static Dictionary<string, string> ACTIONS = new Dictionary<string, string>
	{
		{"PlayBGM", "Play BGM"},
		{"StopBGM", "Stop BGM"},
		{"MuteBGM", "Mute BGM"},
		{"UnMuteBGM", "Un Mute BGM"},
		{"SetBGMVolume", "Set BGM Volume"},
		{"PauseBGM", "Pause BGM"},
		{"UnPauseBGM", "Un Pause BGM"},
		{"PlaySE", "Play SE"},
		{"MuteSE", "Mute SE"},
		{"UnMuteSE", "Un Mute SE"},
		{"SetSEVolume", "Set SE Volume"},
	};

	protected override void Awake()
	{
		// Resolving in Awake puts finalSoundName in place before OnEnable or Start can trigger
		// Process.
		InitFinalSoundName();
	}

	protected override void Start()
	{
		AudioCenter.player.IsReady();
		base.Start();
	}

	protected override void Process()
	{
		Play();
	}

	private void InitFinalSoundName()
	{
		FieldInfo field = typeof(AudioRes).GetField(soundName);
		// If soundName matches no public field, finalSoundName stays null, and PlayBGM and PlaySE
		// then send a null value.
		if(field != null)
		{
			finalSoundName = field.GetRawConstantValue().ToString();
		}
	}
	
	/// <summary>
	/// 実行です。
	/// </summary>
	protected virtual void Play()
	{
		// Only names listed in ACTIONS are looked up, so actionName cannot reach other methods
		// such as Awake. An action with no matching method does nothing, with no warning.
		if(ACTIONS.ContainsKey(actionName))
		{
			// 非パブリックの引数なしメソッドからメソッド情報を取得する
			MethodInfo mi = this.GetType().GetMethod(actionName,
											  BindingFlags.Default | 
											  BindingFlags.NonPublic | 
											  BindingFlags.Instance);
			if(mi != null)
			{
				//メソッドの呼び出し
				mi.Invoke(this, null);
			}
		}
	}

	/// <summary>
	/// BGMを再生します。
	/// </summary>
	protected virtual void PlayBGM()
	{
		MessageManager.Instance.SendToListeners(new Message("AudioCenter.PlayBGM", finalSoundName), null);
	}

	/// <summary>
	/// BGMを再生を停止する。
	/// </summary>
	protected virtual void StopBGM()
	{
		MessageManager.Instance.SendToListeners(new Message("AudioCenter.StopBGM", string.Empty), null);
	}

	/// <summary>
	/// BGMを再生をミュートする。
	/// </summary>
	protected virtual void MuteBGM()
	{
		MessageManager.Instance.SendToListeners(new Message("AudioCenter.MuteBGM", string.Empty), null);
	}

	/// <summary>
	/// BGMを再生をMuteを外す。
	/// </summary>
	protected virtual void UnMuteBGM()
	{
		MessageManager.Instance.SendToListeners(new Message("AudioCenter.UnMuteBGM", string.Empty), null);
	}

	/// <summary>
	/// BGMの音量設定です。
	/// </summary>
	protected virtual void SetBGMVolume()
	{
		// The volume goes out as text and is parsed back with float.Parse by AudioMethodHandler.
		MessageManager.Instance.SendToListeners(new Message("AudioCenter.SetBGMVolume", volume.ToString()), null);
	}

	/// <summary>
	/// SEの再生。
	/// </summary>
	protected virtual void PlaySE()
	{
		MessageManager.Instance.SendToListeners(new Message("AudioCenter.PlaySE", finalSoundName), null);
	}

	/// <summary>
	/// SEをミュートする。
	/// </summary>
	protected virtual void MuteSE()
	{
		MessageManager.Instance.SendToListeners(new Message("AudioCenter.MuteSE", string.Empty), null);
	}

	/// <summary>
	/// SEをMuteをやめる。
	/// </summary>
	protected virtual void UnMuteSE()
	{
		MessageManager.Instance.SendToListeners(new Message("AudioCenter.UnMuteSE", string.Empty), null);
	}

	/// <summary>
	/// SEの音量設定です。
	/// </summary>
	protected virtual void SetSEVolume()
	{
		MessageManager.Instance.SendToListeners(new Message("AudioCenter.SetSEVolume", volume.ToString()), null);
	}
}
