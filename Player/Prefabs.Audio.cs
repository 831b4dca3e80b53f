using System.Reflection;
using Constants;
using UnityEngine;

/// <summary>
/// The audio center (MasterAudioExtend loads it): the sound engine with its buses "BGM" and "SE" and a sound group
/// for each sound the game names, and the handler of the game's "AudioCenter.*" messages.
/// </summary>
public static partial class Prefabs
{
	static void RegisterAudio()
	{
		GameObject center = Prefab("Prefab/Audio/AudioCenterAll");
		MasterAudio audio = center.AddComponent<MasterAudio>();
		audio.groupBuses.Add(new GroupBus("BGM"));
		audio.groupBuses.Add(new GroupBus("SE"));
		foreach (FieldInfo field in typeof(AudioRes).GetFields())
		{
			if (field.IsLiteral) AddSound(audio, (string)field.GetRawConstantValue(), field.Name.StartsWith("BGM_"));
		}
		// the sounds the game plays by name without an AudioRes constant
		foreach (string bgm in new[] { "battle_boss", "scenario" }) AddSound(audio, bgm, true);
		foreach (string se in new[] { "bt_enter", "bt_warning" }) AddSound(audio, se, false);
		center.AddComponent<AudioMethodHandler>();
	}

	/// <summary>A sound group: a BGM loops until it is faded out, an SE plays its (silent) one-second clip.</summary>
	static void AddSound(MasterAudio audio, string name, bool bgm)
	{
		if (name == string.Empty || audio.soundGroups.Exists(g => g.name == name)) return;
		SoundGroup group = new SoundGroup(name, bgm ? "BGM" : "SE");
		group.loop = bgm;
		if (!bgm) group.clip = new AudioClip { name = name, length = 1f };
		audio.soundGroups.Add(group);
	}
}
