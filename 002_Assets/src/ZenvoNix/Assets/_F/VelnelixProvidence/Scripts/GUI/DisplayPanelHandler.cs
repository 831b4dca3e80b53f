/*
 * Toggles a panel by playing its display clip forward or in reverse, ignoring time scale.
 */
using UnityEngine;

[RequireComponent (typeof(Animation))]
public class DisplayPanelHandler : MessageBehaviour {
	
	/// <summary>
	/// Starts false, so the first call plays forward and the next one reverses.
	/// </summary>
	private bool isDisplayed;
	
	private VELNELIXAnimPlayer animPlayer;
	public AnimationClip displayAnimationClip;
	
	protected override void OnAwake(){
		animPlayer = new VELNELIXAnimPlayer(animation);
	}
	
	protected virtual void Start(){
		if (displayAnimationClip == null) {
			Debug.LogWarning("displayAnimationClip is unassigned.");
			return;
		}
		
		// Adds the clip to the Animation component under its own name if it is not there yet.
		if (!animation.GetClip(displayAnimationClip.name)) {
			animation.AddClip(displayAnimationClip, displayAnimationClip.name);
		}
	}
	
	/// <summary>
	/// Each call flips the state. The clip plays reversed when the panel is being hidden.
	/// </summary>
	protected void displayPanel(Message m){
		bool display = !isDisplayed;
		
		animPlayer.play(displayAnimationClip, !display, true);
		
		isDisplayed = display;
	}
}
