using UnityEngine;

/// <summary>
/// 現在の位置から指定した量だけ移動させるTween
/// </summary>
public class TweenPositionAdd : UITweener {
	Vector3 mFrom;
	Vector3 mTo;

	protected override void OnUpdate(float factor, bool isFinished) {
		transform.localPosition = mFrom * (1f - factor) + mTo * factor;
	}

	public static TweenPositionAdd Begin(GameObject go, float duration, Vector3 addPos) {
		TweenPositionAdd comp = UITweener.Begin<TweenPositionAdd>(go, duration);
		comp.mFrom = go.transform.localPosition;
		comp.mTo = comp.mFrom + addPos;

		if (duration <= 0f) {
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
