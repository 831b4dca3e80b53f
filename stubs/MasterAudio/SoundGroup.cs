// Stand-in for the Master Audio package (a sound group): a sound played by name and its bus, as set in the inspector.
using System;
using UnityEngine;

[Serializable]
public class SoundGroup
{
	/// <summary>The name the game plays it by.</summary>
	public string name;

	/// <summary>The bus it plays through; empty for none.</summary>
	public string busName;

	/// <summary>The clip; a sound without a clip, or one that loops, plays until it is faded out.</summary>
	public AudioClip clip;

	public bool loop;

	public SoundGroup(string name, string busName)
	{
		this.name = name;
		this.busName = busName;
	}
}
