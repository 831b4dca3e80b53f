// Stand-in for the GoKit tween library (GoTweenConfig): what a tween changes and along which curve.
using UnityEngine;

public class GoTweenConfig
{
	internal bool hasLocalPosition;
	internal Vector3 localPositionEnd;
	internal GoEaseType easeType = GoEaseType.Linear;

	/// <summary>Moves the target's localPosition to endValue.</summary>
	public GoTweenConfig localPosition(Vector3 endValue)
	{
		hasLocalPosition = true;
		localPositionEnd = endValue;
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType)
	{
		this.easeType = easeType;
		return this;
	}
}
