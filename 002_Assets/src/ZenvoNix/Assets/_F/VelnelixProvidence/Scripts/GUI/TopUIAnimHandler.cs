/*
 * Plays topUIDisplayAnimClip on the attached Animation whenever a "CommonUI.DisplayTopUI" message
 * arrives, passing the message's inverted boolean to the player.
 */
using UnityEngine;

[RequireComponent (typeof(Animation))]
public class TopUIAnimHandler : MessageBehaviour {
	
	public AnimationClip topUIDisplayAnimClip;
	
	private VELNELIXAnimPlayer animPlayer;
		
	protected override void OnAwake(){
		Messenger.RegisterListener(new Listener("CommonUI.DisplayTopUI", gameObject, "playTopUIDisplayAnim"));
		
		animPlayer = new VELNELIXAnimPlayer(animation);
	}
	
	private void playTopUIDisplayAnim(Message m){
		// bool.Parse throws on anything but "true"/"false" (case-insensitive); "true" yields false
		// here.
		bool display = !bool.Parse(m.MessageValue);
		animPlayer.play(topUIDisplayAnimClip, display, false);
	}
}
