// Stand-in for the GoKit tween library (GoTween): one tween of a Transform, advanced by Go each frame.
using UnityEngine;

public sealed class GoTween
{
	readonly Transform target;
	readonly float duration;
	readonly GoTweenConfig config;
	readonly Vector3 localPositionStart;
	float elapsed;

	internal GoTween(Transform target, float duration, GoTweenConfig config)
	{
		this.target = target;
		this.duration = duration;
		this.config = config;
		localPositionStart = target.localPosition;
	}

	/// <summary>Moves the target on by deltaTime; true when the tween has ended (or its target is gone).</summary>
	internal bool Advance(float deltaTime)
	{
		if (target == null) return true;
		elapsed += deltaTime;
		float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
		float eased = Ease(config.easeType, t);
		if (config.hasLocalPosition) target.localPosition = localPositionStart + (config.localPositionEnd - localPositionStart) * eased;
		return t >= 1f;
	}

	static float Ease(GoEaseType easeType, float t)
	{
		switch (easeType)
		{
			case GoEaseType.QuadOut: return 1f - (1f - t) * (1f - t);
			default: return t;
		}
	}
}
