/*
 * A click sends the message named messageName with an empty value.
 */
using UnityEngine;

public class BtnUnitNavigator : MessageBehaviour {
	public string messageName;
	
	void OnClick() {
		Messenger.SendToListeners(new Message(messageName, string.Empty));
	}
}
