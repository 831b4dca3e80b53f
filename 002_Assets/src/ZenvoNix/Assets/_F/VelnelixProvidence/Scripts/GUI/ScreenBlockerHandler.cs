/*
 * Shows or hides a full-screen blocker. The collider and sprite are switched together, so the
 * blocker both appears and takes input.
 */
using UnityEngine;

[RequireComponent (typeof(UISprite))]
public class ScreenBlockerHandler : MessageBehaviour {

	private UISprite blockerSprite;
	
	protected override void OnAwake(){
		Messenger.RegisterListener(new Listener("CommonUI.DisplayScreenBlocker", gameObject, "displayBlocker"));
		
		blockerSprite = GetComponent<UISprite>();
	}
	
	private void OnDestroy(){
		Messenger.RemoveListener("CommonUI.DisplayScreenBlocker", gameObject);
	}
	
	private void displayBlocker(Message m){
		// The value must be "true" or "false", or bool.Parse throws.
		bool display = bool.Parse(m.MessageValue);
		
		// Expects a Collider on this object.
		collider.enabled = display;
		
		// Fetches the sprite again if the cached reference is missing. on and off call this method
		// directly and need it.
		if (blockerSprite == null) {
			blockerSprite = GetComponent<UISprite>();
		}
		blockerSprite.enabled = display;
	}
	
	// for NGUI control in Editor
	public void on(){
		displayBlocker(new Message(string.Empty, "true"));
	}
	
	public void off(){
		displayBlocker(new Message(string.Empty, "false"));
	}
}
