using UnityEngine;

public class TweenAnchor : UITweener {
	public Vector2 from;
	public Vector2 to;

	protected override void OnUpdate(float factor, bool isFinished) {
		GetComponent<UIAnchor>().pixelOffset = from * (1f - factor) + to * factor;
	}
}
