using UnityEngine;

/// <summary>
/// Audio play for MagicQuestFramework
/// </summary>
public class MQAudioPlayer : AudioPlayer2D {

	/// <summary>
	/// The fade out duration.
	/// </summary>
	protected const float FADE_OUT_DURATION = 0.5f;

	/// <summary>
	/// The name of the BGM BU.
	/// </summary>
	protected const string BGM_BUS_NAME = "BGM";

	/// <summary>
	/// The name of the SE BU.
	/// </summary>
	protected const string SE_BUS_NAME = "SE";


	/// <summary>
	/// PlayerPrefsに保存するKEYです。これはBGMを再生するかどうかです。
	/// </summary>
	public const string PLAYERPREFS_BGM_ON = "audio.bgmOn";

	/// <summary>
	/// PlayerPrefsに保存するKEYです。これはSEを再生するかどうかです。
	/// </summary>
	public const string PLAYERPREFS_SE_ON = "audio.seOn";

	/// <summary>
	/// PlayerPrefsにON KEYの物がoffに設定されたら、このvalueを入る。
	/// BGM OFFの場合。
	/// </summary>
	public const string IS_BGM_OFF = "bgmOff";

	/// <summary>
	/// PlayerPrefsにON KEYの物がoffに設定されたら、このvalueを入る。
	/// SE OFFの場合。
	/// </summary>
	public const string IS_SE_OFF = "seOff";

	/// <summary>
	/// 音量のデフォルト値。
	/// </summary>
	public const float DEFAULT_VOLUME = 1f;
	
	/// <summary>
	/// 现在的BGM名前。
	/// </summary>
	protected string curBGMName = string.Empty;

	/// <summary>
	/// The instance of this player.
	/// </summary>
	public static readonly MQAudioPlayer instance = new MQAudioPlayer();

	/// <summary>
	/// Constructor.
	/// </summary>
	protected MQAudioPlayer()
	{
		// The static instance is built on first use of the class, so the MasterAudio object is
		// created at that point too if it is absent.
		IsReady();
	}

	/// <summary>
	/// 利用ブサウンド資源があるかどうかです。
	/// </summary>
	/// <returns>利用可能なら、true。</returns>
	public bool IsReady()
	{
		// A MasterAudio object is created only when none exists. The return value is false if
		// creation also fails.
		if(false == MasterAudio.IsInstanceExist)
		{
			InitMasterAudio();
		}

		return MasterAudio.IsInstanceExist;
	}

	/// <summary>
	/// Inits the master audio.
	/// </summary>
	protected virtual void InitMasterAudio()
	{
		MasterAudioExtend.CreateMasterAudio();
		// Mute states are restored from PlayerPrefs right after creation, so saved settings apply
		// before anything is played.
		LoadSetting();
	}

	/// <summary>
	/// Loads the setting.
	/// </summary>
	public void LoadSetting()
	{
		string isBGMOn = PlayerPrefs.GetString(PLAYERPREFS_BGM_ON);
		// Only the exact value IS_BGM_OFF mutes. A missing key or any other value unmutes.
		if(isBGMOn == IS_BGM_OFF)
		{
			MuteBGM();
		}
		else
		{
			// UnMuteBGM also restarts the current BGM. At start-up curBGMName is empty, so nothing
			// plays.
			UnMuteBGM();
		}
		string isSEOn = PlayerPrefs.GetString(PLAYERPREFS_SE_ON);
		if(isSEOn == IS_SE_OFF)
		{
			MuteSE();
		}
		else
		{
			UnMuteSE();
		}
	}

	/// <summary>
	/// Load and play BGM.
	/// </summary>
	/// <param name="soundName">Sound name.</param>
	public void PlayBGM(string soundName)
	{
		// A request for the current BGM name does nothing, so repeating it does not restart the
		// track.
		if(soundName != curBGMName)
		{
			Debug.Log(string.Format("PlayBGM. old={0}. new={1}.", curBGMName, soundName));
			// The old track fades out over FADE_OUT_DURATION (0.5 s) while the new one starts.
			StopBGM();
			curBGMName = soundName;
			MasterAudio.PlaySound(soundName);
		}
	}
	
	/// <summary>
	/// 现在正在播放的BGM终止播放。
	/// </summary>
	public void StopBGM()
	{
		if(curBGMName != null && curBGMName != string.Empty)
		{
			MasterAudio.FadeOutAllOfSound(curBGMName, FADE_OUT_DURATION);
		}
		Debug.Log(string.Format("Set BGMName to empty. old={0}.", curBGMName));
		curBGMName = string.Empty;
	}

	/// <summary>
	/// 現在のBGMをミュートする。
	/// </summary>
	public void MuteBGM()
	{
		MasterAudio.MuteBus(BGM_BUS_NAME);
	}

	/// <summary>
	/// 現在のBGMのMuteを外す。
	/// </summary>
	public void UnMuteBGM()
	{
		MasterAudio.UnmuteBus(BGM_BUS_NAME);
		// StopBGM clears curBGMName, so the following PlayBGM sees a changed name and restarts the
		// track from the beginning. With no current BGM, nothing plays.
		string bgmName = curBGMName;
		StopBGM();
		PlayBGM(bgmName);
	}

	/// <summary>
	/// Sets the BGM volume.
	/// bgm音量を調整します。
	/// </summary>
	/// <param name="volume">Volume.</param>
	public void SetBGMVolume(float volume)
	{
		MasterAudio.SetBusVolumeByName(BGM_BUS_NAME, volume);
	}

	/// <summary>
	/// Gets the bgm volume.
	/// </summary>
	/// <returns>The bgm volume.</returns>
	public float GetBGMVolume()
	{
		GroupBus bus = MasterAudio.GrabBusByName(BGM_BUS_NAME);
		// Falls back to DEFAULT_VOLUME (1) when the bus is not found.
		if(bus != null)
		{
			return bus.volume;
		}
		else
		{
			return DEFAULT_VOLUME;
		}
	}

	/// <summary>
	/// 現在のBGMを一時停止する。
	/// </summary>
	public void PauseBGM()
	{
		MasterAudio.PauseBus(BGM_BUS_NAME);
	}

	/// <summary>
	/// 一時停止後のBGMを再生する。
	/// </summary>
	public void UnPauseBGM()
	{
		MasterAudio.UnpauseBus(BGM_BUS_NAME);
	}

	/// <summary>
	/// Plaies the se.
	/// </summary>
	/// <param name="soundName">Sound name.</param>
	public void PlaySE(string soundName)
	{
		MasterAudio.PlaySound(soundName);
	}

	/// <summary>
	/// SEをミュートする。
	/// </summary>
	public void MuteSE()
	{
		MasterAudio.MuteBus(SE_BUS_NAME);
	}

	/// <summary>
	/// 現在のSEのミュートを解除する。
	/// </summary>
	public void UnMuteSE()
	{
		MasterAudio.UnmuteBus(SE_BUS_NAME);
	}
	
	/// <summary>
	/// Sets the se volume.
	/// SE音量を調整します。
	/// </summary>
	/// <param name="volume">Volume.</param>
	public void SetSEVolume(float volume)
	{
		MasterAudio.SetBusVolumeByName(SE_BUS_NAME, volume);
	}
	
	/// <summary>
	/// Gets the se volume.
	/// </summary>
	/// <returns>The se volume.</returns>
	public float GetSEVolume()
	{
		GroupBus bus = MasterAudio.GrabBusByName(SE_BUS_NAME);
		if(bus != null)
		{
			return bus.volume;
		}
		else
		{
			return DEFAULT_VOLUME;
		}
	}

	/// <summary>
	/// Reset this instance.
	/// </summary>
	public void Reset()
	{
		// Only forgets the name. A track that is still sounding keeps playing.
		curBGMName = string.Empty;
	}
}
