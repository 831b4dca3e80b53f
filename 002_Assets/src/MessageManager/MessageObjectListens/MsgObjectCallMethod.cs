/*
 * When a matching message arrives, calls the configured methodName on this GameObject through
 * Unity SendMessage, passing methodValue as its single string argument.
 */
using UnityEngine;

public class MsgObjectCallMethod : MessageObjectListener {
	
	public string methodName = string.Empty;
	public string methodValue = string.Empty;
	
	protected override void OnAwake()
	{
		base.OnAwake();
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	
	override protected void onReceiveMsg(Message msg)
	{
		gameObject.SendMessage(methodName, methodValue);
	}
	
}
