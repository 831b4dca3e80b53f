/**
 * ButtonMessageHandler.cs
 * 
 * ---
 * 按下時送出 Message
 * 
 **/
 
using UnityEngine;

[RequireComponent (typeof(UIButton))]
public class ButtonMessageHandler : MessageOptionObjectHandler {
	
	/// <summary>
	/// When set, only the first click sends the message.
	/// </summary>
	public bool ifOnce;
	private bool ifClickOver;
	
	virtual protected void OnClick(){
		if (ifOnce && ifClickOver) {
			return;
		}
		
		// 通知：此按鈕被按下
		Messenger.SendToListeners(new Message(messageName,messageValue));
		// Set after every click, even when ifOnce is off.
		ifClickOver = true;
	}

}
