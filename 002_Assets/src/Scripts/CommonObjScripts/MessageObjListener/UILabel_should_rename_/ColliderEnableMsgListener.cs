/*
 * Turns the sibling Collider on or off from a message whose value parses as a boolean, optionally
 * inverted by reverseEnable.
 */
using UnityEngine;

public class ColliderEnableMsgListener : MessageOptionListener {
	public bool reverseEnable;
	protected Collider targetCollider;
	protected override void OnAwake ( )
	{
		base.OnAwake();
		this.targetCollider = GetComponent<Collider>();
	}

	protected override void onReceiveMsg(Message msg){
		if(this.targetCollider != null){
			// bool.Parse throws on text other than true or false.
			bool enabled = bool.Parse(msg.MessageValue);
			if(reverseEnable){
				enabled =!enabled;
			}
			Debug.Log("Collider: " + enabled);
			this.targetCollider.enabled = enabled;
		}
		else{
			Debug.LogWarning("FAILED. collider == null.");
		}
	}
}
