/*
 * Receives the AudioCenter.* messages posted by AudioBehavior, AudioMethodListener, the button
 * scripts and AudioTool, and forwards each one to AudioCenter.player. Awake registers one listener
 * per message name through a MessageRegisterHelper, tied to this gameObject. Message values carry
 * either the sound name or the volume as text. OnDestroy removes every registration and clears the
 * player's current BGM name.
 */
using UnityEngine;

/// <summary>
/// 音效methodハンドラー。
/// </summary>
public class AudioMethodHandler : MonoBehaviour {

	protected MessageRegisterHelper msgRegHelper;

	void  Awake()
	{
		// Keeping every registration in one helper lets OnDestroy drop them all with a single
		// unregisterAll.
		msgRegHelper = new MessageRegisterHelper(null);

		msgRegHelper.register(new Listener("AudioCenter.PlayBGM", gameObject, new Listener.Callback(hdrPlayBGM)));
		msgRegHelper.register(new Listener("AudioCenter.StopBGM", gameObject, new Listener.Callback(hdrStopBGM)));
		msgRegHelper.register(new Listener("AudioCenter.MuteBGM", gameObject, new Listener.Callback(hdrMuteBGM)));
		msgRegHelper.register(new Listener("AudioCenter.UnMuteBGM", gameObject, new Listener.Callback(hdrUnMuteBGM)));
		msgRegHelper.register(new Listener("AudioCenter.SetBGMVolume", gameObject, new Listener.Callback(hdrSetBGMVolume)));
		msgRegHelper.register(new Listener("AudioCenter.PauseBGM", gameObject, new Listener.Callback(hdrPauseBGM)));
		msgRegHelper.register(new Listener("AudioCenter.UnPauseBGM", gameObject, new Listener.Callback(hdrUnPauseBGM)));

		msgRegHelper.register(new Listener("AudioCenter.PlaySE", gameObject, new Listener.Callback(hdrPlaySE)));
		msgRegHelper.register(new Listener("AudioCenter.MuteSE", gameObject, new Listener.Callback(hdrMuteSE)));
		msgRegHelper.register(new Listener("AudioCenter.UnMuteSE", gameObject, new Listener.Callback(hdrUnMuteSE)));
		msgRegHelper.register(new Listener("AudioCenter.SetSEVolume", gameObject, new Listener.Callback(hdrSetSEVolume)));

	}

	protected virtual void OnEnable()
	{
	}

	protected virtual void Start()
	{
	}

	protected virtual void OnDisable()
	{
	}

	void OnDestroy()
	{
		msgRegHelper.unregisterAll();

		// The player skips PlayBGM when the requested name equals its current BGM name. Clearing
		// that name here means the same track can start again after this handler is rebuilt.
		AudioCenter.player.Reset();
	}

	private void hdrPlayBGM(Message msg)
	{
		AudioCenter.player.PlayBGM(msg.MessageValue);
	}

	private void hdrStopBGM(Message msg)
	{
		AudioCenter.player.StopBGM();
	}

	private void hdrMuteBGM(Message msg)
	{
		AudioCenter.player.MuteBGM();
	}

	private void hdrUnMuteBGM(Message msg)
	{
		AudioCenter.player.UnMuteBGM();
	}

	private void hdrSetBGMVolume(Message msg)
	{
		// float.Parse throws a FormatException on text that is not a number. "0.75" becomes 0.75f.
		AudioCenter.player.SetBGMVolume(float.Parse(msg.MessageValue));
	}

	private void hdrPauseBGM(Message msg)
	{
		AudioCenter.player.PauseBGM();
	}

	private void hdrUnPauseBGM(Message msg)
	{
		AudioCenter.player.UnPauseBGM();
	}

	private void hdrPlaySE(Message msg)
	{
		AudioCenter.player.PlaySE(msg.MessageValue);
	}

	private void hdrMuteSE(Message msg)
	{
		AudioCenter.player.MuteSE();
	}

	private void hdrUnMuteSE(Message msg)
	{
		AudioCenter.player.UnMuteSE();
	}

	private void hdrSetSEVolume(Message msg)
	{
		AudioCenter.player.SetSEVolume(float.Parse(msg.MessageValue));
	}
}
