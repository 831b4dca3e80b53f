/*
 * Base for widgets that show one member of an object sent by message. On awake it registers SetGUI
 * by name for messageName and removes it on destroy. SetUsingFieldValue reads usingFieldName by
 * reflection into fieldValue for subclasses to render.
 */
using UnityEngine;
using System;

public abstract class DataItemGUIBase : MessageBehaviour {
	[HideInInspector]
	public string messageName;
	
	[HideInInspector]
	public string usingFieldName;
	
	protected object fieldValue;
	
	[HideInInspector]
	public string objectName;

	protected override void OnAwake ()
	{
		Messenger.RegisterListener(new Listener(messageName, this.gameObject, "SetGUI"));
	}
	
	public void OnDestroy()
	{
		Messenger.RemoveListener(messageName, gameObject);
	}
	
	protected virtual void SetUsingFieldValue(ObjectMessage objMsg)
	{
		// A null object leaves fieldValue holding the value from the previous message.
		if (objMsg.obj == null)
			return;
		Type type = objMsg.obj.GetType();
			
		if(type.GetField(usingFieldName) != null)
			fieldValue = type.GetField(usingFieldName).GetValue(objMsg.obj);
		// A property with the same name wins over a field, since it is read second.
		if(type.GetProperty(usingFieldName) != null)
			fieldValue = type.GetProperty(usingFieldName).GetValue(objMsg.obj, null);
		
	}
	
	protected abstract void SetGUI(ObjectMessage objMsg);
}
