/*
 * Abstract listener filtered by both name and value. It registers on enable and unregisters on
 * disable, so disabled objects get nothing. It calls onReceiveMsg only when MessageName equals
 * messageName and MessageValue equals messageValue ignoring case.
 */
using UnityEngine;
using System;

public abstract class MsgOptionObjListener : MessageOptionObjectHandler {
	
	protected override void OnAwake ()
	{
		base.OnAwake();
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
			onReceiveMsg( msg );
		}
	}

	private bool checkMessage( Message msg )
	{
		// OrdinalIgnoreCase compares characters without culture rules. Two nulls count as equal,
		// so a null messageValue matches only a null MessageValue.
		if ( msg != null && msg.MessageName==messageName && String.Compare(msg.MessageValue, messageValue, StringComparison.OrdinalIgnoreCase)==0 )
			return true;
		
		return false;
	}

	protected abstract void onReceiveMsg (Message msg);
}
