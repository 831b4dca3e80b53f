using Constants;
using UnityEngine;
using Xunit;

/// <summary>The game's sounds: what the scripts ask the audio center to play, and the BGM's rules.</summary>
public class AudioTests : GameTest
{
	/// <summary>A script set up as a scene holds it: its fields are set before it wakes.</summary>
	static T Inactive<T>(GameObject go) where T : Component
	{
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	[Fact]
	public void TheScenesBgmAndTheButtonsClickSoundsPlay()
	{
		GameObject scene = Make("Scene");
		AudioBehaviorHandler bgm = Inactive<AudioBehaviorHandler>(scene);
		bgm.methodName = "Start";
		bgm.audioBehavior = new AudioBehavior { actionName = "PlayBGM", soundName = "BGM_Normal_Ui" };
		GameObject open = MakeButton("Open");
		AudioMethodListener openSound = Inactive<AudioMethodListener>(open);
		openSound.methodName = "OnClick";
		openSound.actionName = "PlaySE";
		openSound.soundName = "SE_Open";
		scene.SetActive(true);
		open.SetActive(true);
		MakeButton("OK").AddComponent<AudioPlayNormalBtnClicked>();
		MakeButton("Back").AddComponent<AudioPlayCancelBtnClicked>();
		Host.Frame();
		Assert.True(MasterAudio.IsSoundGroupPlaying("normal_ui"));

		foreach (string button in new[] { "OK", "Back", "Open" }) Tap(GameObject.Find(button));
		AudioTool.PlayGachaRaritySound(4);
		foreach (string sound in new[] { AudioRes.SE_Click, AudioRes.SE_Cancel, AudioRes.SE_Open, AudioRes.SE_Gacha_2 }) Assert.True(MasterAudio.IsSoundGroupPlaying(sound), sound);
	}

	[Fact]
	public void AStoredBgmOffMutesTheBgmANewBgmTakesTheOldOnesPlace()
	{
		PlayerPrefs.SetString(MQAudioPlayer.PLAYERPREFS_BGM_ON, MQAudioPlayer.IS_BGM_OFF);
		AudioCenter.player.IsReady();
		MessageManager.Send("AudioCenter.PlayBGM", "normal_ui");
		MessageManager.Send("AudioCenter.PlaySE", "ui_click");
		Assert.Equal(new[] { true, false }, new[] { MasterAudio.GrabBusByName("BGM").isMuted, MasterAudio.GrabBusByName("SE").isMuted });
		Assert.True(MasterAudio.IsSoundGroupPlaying("normal_ui"));

		MessageManager.Send("AudioCenter.UnMuteBGM");
		Assert.False(MasterAudio.GrabBusByName("BGM").isMuted);
		MessageManager.Send("AudioCenter.PlayBGM", "fort");
		Host.Frames(20);
		Assert.False(MasterAudio.IsSoundGroupPlaying("normal_ui"));
		Assert.True(MasterAudio.IsSoundGroupPlaying("fort"));
	}
}
