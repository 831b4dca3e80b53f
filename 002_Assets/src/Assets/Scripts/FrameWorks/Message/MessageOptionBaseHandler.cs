/*
 * Holds the message name a component listens for, and removes this GameObject's listeners for it
 * on destroy.
 */
using UnityEngine;

public class MessageOptionBaseHandler : MessageBehaviour {

	[HideInInspector]
	public string messageName;
	
	private void OnDestroy()
	{
		Messenger.RemoveListener( messageName, gameObject );
	}
}
