// Stand-in for the Master Audio package: plays sound groups by name through buses and keeps what plays (sound, bus, volume); no sound is made.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MasterAudio : MonoBehaviour
{
	/// <summary>The buses, as set in the inspector.</summary>
	public List<GroupBus> groupBuses = new List<GroupBus>();

	/// <summary>The sound groups, as set in the inspector.</summary>
	public List<SoundGroup> soundGroups = new List<SoundGroup>();

	/// <summary>A sound group that is playing: how long it has played and how far it is faded.</summary>
	sealed class Voice
	{
		public SoundGroup group;
		public float playedTime;
		public float fade = 1f;
		public float fadeSpeed;
	}

	readonly Dictionary<string, Voice> voices = new Dictionary<string, Voice>();

	static MasterAudio instance;

	public static MasterAudio Instance { get { return instance; } }

	public static bool IsInstanceExist { get { return instance != null; } }

	void Awake()
	{
		if (instance == null) instance = this;
	}

	void OnDestroy()
	{
		if (ReferenceEquals(instance, this)) instance = null;
	}

	void Update()
	{
		foreach (Voice voice in new List<Voice>(voices.Values))
		{
			GroupBus bus = FindBus(voice.group.busName);
			if (bus != null && bus.isPaused) continue;
			voice.playedTime += Time.deltaTime;
			if (voice.fadeSpeed > 0f)
			{
				voice.fade -= voice.fadeSpeed * Time.deltaTime;
				if (voice.fade <= 0f) voices.Remove(voice.group.name);
			}
			else if (!voice.group.loop && voice.group.clip != null && voice.playedTime >= voice.group.clip.length)
			{
				voices.Remove(voice.group.name);
			}
		}
	}

	GroupBus FindBus(string busName)
	{
		if (string.IsNullOrEmpty(busName)) return null;
		return groupBuses.Find(b => b.busName == busName);
	}

	/// <summary>Starts the sound group from its beginning.</summary>
	public static void PlaySound(string sType)
	{
		if (instance == null)
		{
			Debug.LogWarning("MasterAudio: no MasterAudio in the scene to play '" + sType + "'");
			return;
		}
		SoundGroup group = instance.soundGroups.Find(g => g.name == sType);
		if (group == null)
		{
			Debug.LogWarning("MasterAudio: no sound group named '" + sType + "'");
			return;
		}
		instance.voices[sType] = new Voice { group = group };
	}

	/// <summary>Fades the sound group out over the given seconds, then stops it.</summary>
	public static void FadeOutAllOfSound(string sType, float fadeTime)
	{
		Voice voice;
		if (instance == null || sType == null || !instance.voices.TryGetValue(sType, out voice)) return;
		if (fadeTime <= 0f) instance.voices.Remove(sType);
		else voice.fadeSpeed = voice.fade / fadeTime;
	}

	/// <summary>Whether the sound group is playing now.</summary>
	public static bool IsSoundGroupPlaying(string sType)
	{
		return instance != null && sType != null && instance.voices.ContainsKey(sType);
	}

	public static GroupBus GrabBusByName(string busName) { return instance == null ? null : instance.FindBus(busName); }

	public static void MuteBus(string busName) { ChangeBus(busName, b => b.isMuted = true); }

	public static void UnmuteBus(string busName) { ChangeBus(busName, b => b.isMuted = false); }

	public static void PauseBus(string busName) { ChangeBus(busName, b => b.isPaused = true); }

	public static void UnpauseBus(string busName) { ChangeBus(busName, b => b.isPaused = false); }

	public static void SetBusVolumeByName(string busName, float newVolume) { ChangeBus(busName, b => b.volume = Mathf.Clamp01(newVolume)); }

	static void ChangeBus(string busName, Action<GroupBus> change)
	{
		GroupBus bus = GrabBusByName(busName);
		if (bus == null) Debug.LogWarning("MasterAudio: no bus named '" + busName + "'");
		else change(bus);
	}
}
