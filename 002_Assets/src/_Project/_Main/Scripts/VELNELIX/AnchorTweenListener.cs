/*
 * On each received message, replaces any TweenAnchor on this object with a new one set from the
 * from, to and duration fields.
 */
using UnityEngine;


public class AnchorTweenListener : MessageOptionListener {
	public string messageValue;
	public Vector2 from = Vector2.zero;
	public Vector2 to = Vector2.zero;
	public float duration = 1.0f;
	
	protected override void OnAwake() {
		base.OnAwake();
	}
	
	protected override void OnDestroy() {
		base.OnDestroy();
	}
	
	protected override void onReceiveMsg(Message msg) {
		Destroy(GetComponent<TweenAnchor>());
		TweenAnchor tweener = gameObject.AddComponent<TweenAnchor>();
		
		if (tweener != null) {
			tweener.from = from;
			tweener.to = to;
			tweener.duration = duration;
		}
	}
}
