/*
 * Filters broadcast messages for subclasses. On awake it registers msgHandler under the inherited
 * messageName, and on destroy it removes that registration. A message reaches onReceiveMsg only
 * when it is non-null and both its name and its value equal the inherited messageName and
 * messageValue.
 */
using UnityEngine;

public abstract class MessageObjectListener : MessageOptionObjectHandler {

	[HideInInspector]
	public string editorHeaderName = "Listen Message";

	protected abstract void onReceiveMsg(Message msg);

	protected override void OnAwake()
	{
		base.OnAwake();
		Messenger.RegisterListener(new Listener(messageName, gameObject, "msgHandler"));
	}

	/// <summary>
	/// Removes only this object's listener for messageName. Subclasses that override it must call
	/// the base version.
	/// </summary>
	protected virtual void OnDestroy()
	{
		Messenger.RemoveListener(messageName, gameObject);
	}

	protected virtual void msgHandler(Message msg)
	{
		if (checkMessage(msg))
		{
			onReceiveMsg(msg);
		}
	}

	protected virtual bool checkMessage(Message msg)
	{
		if (msg != null && msg.MessageValue == messageValue && msg.MessageName == messageName)
		{
			return true;
		}
		return false;
	}
}
