/*
 * Plays a UITweener when its configured message arrives. An empty message value plays forward, and
 * any other value is parsed as a bool to choose the direction. Optional settings override the
 * delay and duration for each direction, show a screen blocker, block replays while a tween is
 * playing, or play every tweener on the object at once. After the wait, a
 * CommonUI.DisplayNextContent message can be sent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TweenMessageHandler : MessageOptionBaseHandler	{
	public bool CanRePlayInPlaying = true;
	public bool ifPlayAllTween = false;
	
	/// <summary>
	/// All tweeners on this object, gathered in awake for the play-all mode.
	/// </summary>
	UITweener[] tweenes ;

	private bool ifPlaying = false;
	public UITweener tweener;
	public bool blockScreenWhenForwardPlay = false;
	public bool sendDisplayNextContentMessage = false;

	public bool useDynamicDuration = false;
	public float forwardPlayDuration = 0.0F;
	public float reversePlayDuration = 0.0F;

	public bool useDynamicDelay = false;
	public float forwardPlayDelay = 0.0F;
	public float reversePlayDelay = 0.0F;

	protected override void OnAwake ()
	{
		Messenger.RegisterListener (new Listener (messageName, this.gameObject, "playTween"));
		
		if (tweener == null) {
			tweener = GetComponent<UITweener> ();
		}
		tweenes = gameObject.GetComponents<UITweener> ();
	}

	IEnumerator playTween(Message m){
		// Ignores any message with another name that reaches this handler.
		if (m.MessageName != messageName) {
			yield break;
		}

		if (!CanRePlayInPlaying && ifPlaying) {
			yield break;
		}

		if (ifPlayAllTween) {
			StartCoroutine ("PlayAllTween");
			yield break;
		}

		bool isForwardPlay = true;
		ifPlaying = true;
		// "false" plays in reverse; a value other than true or false makes bool.Parse throw.
		if (m.MessageValue != string.Empty) {
			isForwardPlay = bool.Parse(m.MessageValue);
		}

		if (blockScreenWhenForwardPlay) {
			// The blocker message carries True on forward play and False on reverse play.
			Messenger.SendToListeners(new Message("CommonUI.DisplayScreenBlocker", isForwardPlay.ToString ()));
		}
				
		tweener.Reset ();
		if (isForwardPlay) {
			if(useDynamicDelay){
				tweener.delay = forwardPlayDelay;
			}
			
			if(useDynamicDuration){
				tweener.duration = forwardPlayDuration;
			}
			
			tweener.PlayForward();
		} else {
			if(useDynamicDelay){
				tweener.delay = reversePlayDelay;
			}
			
			if(useDynamicDuration){
				tweener.duration = reversePlayDuration;
			}
			
			tweener.PlayReverse ();
		}

		yield return new WaitForSeconds (tweener.duration);
		ifPlaying = false;

		if (sendDisplayNextContentMessage) {
			Messenger.SendToListeners(new Message("CommonUI.DisplayNextContent", string.Empty));
		}
	}

	IEnumerator PlayAllTween(){
		
		if (tweenes == null) {
			yield break;
		}
		
		for (int i = 0; i < tweenes.Length; i++) {
			tweenes [i].PlayForward ();
		}
		// The wait is timed by the main tweener's delay plus its duration, not by the other
		// tweeners.
		yield return new WaitForSeconds (tweener.delay);
		yield return new WaitForSeconds (tweener.duration);

		if (sendDisplayNextContentMessage) {
			Messenger.SendToListeners(new Message("CommonUI.DisplayNextContent", string.Empty));
		}
	}

}
