/*
 * Plays one assigned clip, forward or reversed, whenever a message named messageName arrives.
 */
using UnityEngine;

[RequireComponent (typeof(Animation))]
public class AnimationMessageHandler : MessageBehaviour {
	
	[HideInInspector]
	public string messageName;
	public AnimationClip animationClip;
	public bool isReverse;
	public bool ignoreTimeScale;
	
	private VELNELIXAnimPlayer animPlayer;
	
	protected override void OnAwake(){
		// messageName is hidden in the Inspector, so it must already be set when OnAwake runs.
		Messenger.RegisterListener(new Listener(messageName, gameObject, "playAnimation"));
				
		animPlayer = new VELNELIXAnimPlayer(animation);
	}
	
	private void playAnimation(Message m){
		bool reverse = false;
		// An empty value plays forward. "true" or "false" (any case) picks the direction. Any
		// other text makes bool.Parse throw.
		if (m.MessageValue != string.Empty) {
			reverse = bool.Parse(m.MessageValue);
		}
		
		animPlayer.play(animationClip, reverse, ignoreTimeScale);
	}
}
