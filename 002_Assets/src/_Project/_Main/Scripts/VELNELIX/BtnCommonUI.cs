/*
 * A click requests an animated scene change to contentName.
 */
using UnityEngine;

public class BtnCommonUI : MessageBehaviour {
	public string contentName;
	
	void OnClick() {
		Messenger.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", contentName));
	}
}
