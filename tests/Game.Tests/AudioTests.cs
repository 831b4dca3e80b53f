using Constants;
using UnityEngine;
using Xunit;

/// <summary>The game's sounds: what the scripts ask the audio center to play, and the BGM's rules.</summary>
public class AudioTests : GameTest
{
	/// <summary>From the home screen to the basement, back, and to the quest map: each level's BGM takes the last
	/// one's place; the bottom bar's, the back button's and the top page's buttons play their sounds.</summary>
	[Fact]
	public void TheScenesBgmAndTheButtonsClickSoundsPlay()
	{
		LandHome();
		Assert.True(MasterAudio.IsSoundGroupPlaying(AudioRes.BGM_Normal_Ui));

		Tap(Find("CommonUI/BottomUI/BtnBasement"));
		Assert.True(MasterAudio.IsSoundGroupPlaying(AudioRes.SE_Click));
		RunUntil(() => MasterAudio.IsSoundGroupPlaying(AudioRes.BGM_Fort) && !MasterAudio.IsSoundGroupPlaying(AudioRes.BGM_Normal_Ui), "the basement's BGM");
		Tap(Find("Content/BtnBack"));
		Assert.True(MasterAudio.IsSoundGroupPlaying(AudioRes.SE_Cancel));
		RunUntil(() => MasterAudio.IsSoundGroupPlaying(AudioRes.BGM_Normal_Ui) && !MasterAudio.IsSoundGroupPlaying(AudioRes.BGM_Fort), "the news' BGM again");

		GoTo("Content/BtnClose", "sc_top");
		Tap(Find("Content/TopScroll/Grid/BtnQuest"));
		Assert.True(MasterAudio.IsSoundGroupPlaying(AudioRes.SE_Open));
		RunUntil(() => MasterAudio.IsSoundGroupPlaying(AudioRes.BGM_Quest_Menu) && !MasterAudio.IsSoundGroupPlaying(AudioRes.BGM_Normal_Ui), "the quest map's BGM");
		AudioTool.PlayGachaRaritySound(4);
		Assert.True(MasterAudio.IsSoundGroupPlaying(AudioRes.SE_Gacha_2));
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
