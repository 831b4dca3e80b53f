/*
 * Plays a group of the AnimGroupHandler on the same object whenever a message arrives, using the
 * message value as the group number.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(AnimGroupHandler))]
public class AnimGroupAutoTrigger : MessageOptionListener {
	
	protected AnimGroupHandler groupHandler;
	
	protected override void OnAwake() {
		base.OnAwake();
		groupHandler = GetComponent<AnimGroupHandler>();
	}
	
	protected override void onReceiveMsg(Message msg) {
		// A value that is not numeric throws FormatException.
		groupHandler.Play(Int32.Parse(msg.MessageValue));
	}
}
