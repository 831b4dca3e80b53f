/*
 * A click requests an animated scene change to contentName.
 */
using UnityEngine;

public class BtnChangeContent : MessageBehaviour {
	public string contentName;
	
	private void OnClick() {
		Messenger.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", contentName));
	}
}
