/*
 * Sets the sibling UIButton's enabled state to the fixed enable flag on every received message,
 * ignoring the message's contents.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class BtnEnableMsgValueListener : MessageObjectListener{
	public bool enable = false;
	protected ButtonEnableHelper btnEnabledHelper;
	protected virtual void OnEnable(){
		if(btnEnabledHelper == null){
			btnEnabledHelper = new ButtonEnableHelper(gameObject);
		}
	}

	protected override void onReceiveMsg(Message msg){
		btnEnabledHelper.SetEnabled(enable);
	}
}
