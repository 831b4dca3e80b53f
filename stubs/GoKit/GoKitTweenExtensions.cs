// Stand-in for the GoKit tween library (its Transform extensions): shorthands that start a tween.
using UnityEngine;

public static class GoKitTweenExtensions
{
	/// <summary>Moves the Transform's localPosition to endValue over duration seconds.</summary>
	public static GoTween localPositionTo(this Transform self, float duration, Vector3 endValue)
	{
		return Go.to(self, duration, new GoTweenConfig().localPosition(endValue));
	}
}
