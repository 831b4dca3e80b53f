// Stand-in for the GoKit tween library (Go): starts tweens and runs them a frame at a time from one object kept across levels.
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour
{
	static Go instance;
	readonly List<GoTween> tweens = new List<GoTween>();

	/// <summary>Tweens the target over duration seconds as the config says.</summary>
	public static GoTween to(Transform target, float duration, GoTweenConfig config)
	{
		if (instance == null)
		{
			GameObject host = new GameObject("GoKit");
			DontDestroyOnLoad(host);
			instance = host.AddComponent<Go>();
		}
		GoTween tween = new GoTween(target, duration, config);
		instance.tweens.Add(tween);
		return tween;
	}

	void Update()
	{
		foreach (GoTween tween in tweens.ToArray())
		{
			if (tween.Advance(Time.deltaTime)) tweens.Remove(tween);
		}
	}
}
