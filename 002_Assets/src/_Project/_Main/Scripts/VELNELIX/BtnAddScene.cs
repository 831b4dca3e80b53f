/*
 * A click asks listeners to add the named scene asynchronously.
 */
using UnityEngine;

public class BtnAddScene : MessageBehaviour {
	public string addSceneName = "sc_party_select";
	
	void OnClick() {
		Messenger.SendToListeners(new Message("Scene.AddSceneAsync", addSceneName));
	}
}
