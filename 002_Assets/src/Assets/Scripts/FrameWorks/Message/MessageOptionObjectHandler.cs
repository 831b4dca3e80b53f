/*
 * Adds messageValue, which MsgOptionObjListener compares with incoming MessageValue to filter
 * messages.
 */
using UnityEngine;

public class MessageOptionObjectHandler : MessageOptionBaseHandler {

	[HideInInspector]
	public string messageValue;
}
