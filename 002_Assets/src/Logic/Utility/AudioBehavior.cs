/*
 * Turns a configured action into an "AudioCenter.*" message sent through MessageManager, for
 * AudioMethodHandler to carry out. The first Execute looks up soundName among the constants of
 * AudioRes by reflection and caches that constant's value in finalSoundName. Every Execute then
 * finds the non-public instance method whose name equals actionName and invokes it. Each such
 * method posts one message, whose value is the cached sound name, the volume as text, or empty.
 * ACTIONS pairs each method name with a readable label.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;
using Constants;

/// <summary>
/// 音効のビヘイビアです。
/// </summary>
[Serializable]
public class AudioBehavior {

	/// <summary>
	/// アクション名。
	/// </summary>
	[HideInInspector]
	public string actionName;

	/// <summary>
	/// 音效名です。
	/// </summary>
	[HideInInspector]
	public string soundName;

	/// <summary>
	/// 音量。
	/// </summary>
	[HideInInspector]
	public float volume;

	/// <summary>
	/// 実際のSound的名称です。
	/// </summary>
	protected string finalSoundName = string.Empty;

	/// <summary>
	/// 最初の実行かどうかです。
	/// </summary>
	protected bool isFirstExecute = true;

	/// <summary>
	/// 全部のアクションです。
	/// </summary>
	public static Dictionary<string, string> ACTIONS = new Dictionary<string, string>(){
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

	/// <summary>
	/// 利用ResourcesのSoundNameから実際のSoundNameを作る。
	/// </summary>
	private void InitFinalSoundName()
	{
		// Type.GetField(string) searches only public fields. For example, soundName "SE_Click"
		// resolves to "ui_click". If no field matches, finalSoundName keeps its empty default.
		if(soundName != null)
		{
			FieldInfo field = typeof(AudioRes).GetField(soundName);
			if(field != null)
			{
				// GetRawConstantValue reads the literal of a const field, so the stored value is
				// the resource name rather than the field name.
				finalSoundName = field.GetRawConstantValue().ToString();
			}
		}
	}

	/// <summary>
	/// 実行です。
	/// </summary>
	public virtual void Execute()
	{
		// Resolution runs only once, so a soundName changed after the first Execute is not picked
		// up.
		if(isFirstExecute)
		{
			isFirstExecute = false;

			InitFinalSoundName();
		}

		Play();
	}

	/// <summary>
	/// 音を再生します。
	/// </summary>
	protected virtual void Play()
	{
		// 非パブリックの引数なしメソッドからメソッド情報を取得する
		MethodInfo mi = this.GetType().GetMethod(actionName,
										  BindingFlags.Default | 
										  BindingFlags.NonPublic | 
										  BindingFlags.Instance);

		// The lookup uses the runtime type, so a derived class can supply or override action
		// methods. An actionName that matches no parameterless non-public instance method only
		// logs a warning.
		if(mi != null)
		{
			//メソッドの呼び出し
			mi.Invoke(this, null);
		}
		else
		{
			Debug.LogWarning("AudioBehavior.Play(). NOT FOUND! actionName=" + actionName);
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
	/// BGMを再生を一時停止する。
	/// </summary>
	protected virtual void PauseBGM()
	{
		MessageManager.Instance.SendToListeners(new Message("AudioCenter.PauseBGM", string.Empty), null);
	}

	/// <summary>
	/// BGMを再生を一時停止を戻す。
	/// </summary>
	protected virtual void UnPauseBGM()
	{
		MessageManager.Instance.SendToListeners(new Message("AudioCenter.UnPauseBGM", string.Empty), null);
	}

	/// <summary>
	/// BGMの音量設定です。
	/// </summary>
	protected virtual void SetBGMVolume()
	{
		// AudioMethodHandler parses this text back with float.Parse, so a volume of 0.5 travels as
		// "0.5" and returns as 0.5f.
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
