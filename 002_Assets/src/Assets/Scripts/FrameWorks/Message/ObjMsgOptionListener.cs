/*
 * Abstract listener for ObjectMessage payloads. It registers on awake, unregisters on destroy, and
 * for messages named messageName casts to ObjectMessage before calling onReceiveMsg.
 */
using UnityEngine;

public abstract class ObjMsgOptionListener : MessageOptionBaseHandler {

	protected override void OnAwake ()
	{
		base.OnAwake ();
		
		Messenger.RegisterListener( new Listener(messageName, gameObject, msgHandler) );
	}
	
	protected virtual void OnDestroy()
	{
		Messenger.RemoveListener( messageName, gameObject );
	}
	
	protected virtual void msgHandler( Message msg )
	{
		if ( checkMessage(msg) )
		{
			// Senders of this name must use ObjectMessage; a plain Message makes this cast throw
			// InvalidCastException.
			var obj_msg = (ObjectMessage)msg;
			
			onReceiveMsg( obj_msg );
		}
	}
	
	private bool checkMessage( Message msg )
	{
		if ( msg != null && msg.MessageName==messageName )
			return true;
		
		return false;
	}

	protected abstract void onReceiveMsg (ObjectMessage msg);
}
