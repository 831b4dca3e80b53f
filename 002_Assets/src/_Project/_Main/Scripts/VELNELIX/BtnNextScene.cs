/*
 * A click requests a plain scene change to nextSceneName.
 */
using UnityEngine;

public class BtnNextScene : MessageBehaviour {
	public string nextSceneName;
	
	private void OnClick() {
        Messenger.SendToListeners(new Message("Scene.Change", nextSceneName));
	}
}
