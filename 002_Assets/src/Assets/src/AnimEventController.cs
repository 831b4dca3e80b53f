using UnityEngine;

//
// AnimEventController
//
// Class to handle all animation events within scene
//
public class AnimEventController : MessageBehaviour {

	//
	// animEvent
	// Anim event routine
	// Will just send out "Anim.Event" message for all listening to handle
	//
	private void animEvent(string animName) {
		// Every listener gets each event, with the animation name as the value.
		Message	m = new Message("Anim.Event", animName);
		
		Messenger.SendToListeners(m, null);
	}
}
