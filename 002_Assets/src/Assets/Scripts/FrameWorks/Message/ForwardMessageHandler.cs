/*
 * Relays messages. While enabled, it listens for messageName on its own GameObject and re-sends
 * each matching Message, unchanged, to every GameObject in listGameObj.
 */
using UnityEngine;
using System.Collections.Generic;

public class ForwardMessageHandler : MessageOptionBaseHandler {

	public List<GameObject>	listGameObj = new List<GameObject>();

	protected override void OnAwake ()
	{
		base.OnAwake ();
	}
	
	protected virtual void OnEnable()
	{
		registerListener();
	}
	
	protected virtual void OnDisable()
	{
		unregisterListener();	
	}
	
	protected virtual void registerListener()
	{
		Messenger.RegisterListener( new Listener(messageName, gameObject, msgHandler) );
	}
	
	protected virtual void unregisterListener()
	{
		Messenger.RemoveListener( messageName, gameObject );
	}
	
	protected virtual void msgHandler( Message msg )
	{
		if ( checkMessage(msg) )
		{
			doEffect(msg);
		}
	}
	
	protected virtual bool checkMessage( Message msg )
	{
		if ( msg != null && msg.MessageName==messageName )
			return true;
		
		return false;
	}
	
	protected virtual void doEffect(Message msg)
	{
		foreach(var find_obj in listGameObj) {
			// With a receiver given, only listeners registered for this message name whose
			// ForwardToObject is find_obj get called.
			Messenger.SendToListeners(msg, find_obj);
		}
	}
}
