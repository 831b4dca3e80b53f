/*
 * Turns this button's BoxCollider and UIButton on or off together from a "true" or "false" message
 * value, optionally inverted.
 */
using UnityEngine;

[RequireComponent (typeof(UIButton))]
public class ButtonActiveHandler : MessageOptionObjectHandler {

	public bool reverseActive;
	
	protected override void OnAwake(){
		Messenger.RegisterListener(new Listener(messageName, gameObject, "setColiderActive"));
	}
	
	void OnDestroy(){
		Messenger.RemoveListener(messageName, gameObject);
	}
	
	private void setColiderActive(Message m){
		// Messages with an empty value or another name are ignored.
		if (string.Empty.Equals(m.MessageValue) || m.MessageName != messageName) {
			return;
		}
		
		// With reverseActive set, "true" disables the button and "false" enables it.
		bool value = bool.Parse(m.MessageValue);
		if (reverseActive) {
			value = !value;
		}
		
		// Expects a BoxCollider on the same object. Only UIButton is required.
		gameObject.GetComponent<BoxCollider>().enabled = value;
		
		UIButton myButton = gameObject.GetComponent<UIButton>();
		if(myButton != null)
			myButton.isEnabled = value;
		
	}
}
