/*
 * Enables or disables the sibling UIButton to the inspector-set enable value whenever the base
 * class invokes Run for a message.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class BtnEnableMsgElemTypeListener : MsgElemTypeListener{
	public bool enable = false;
	protected ButtonEnableHelper btnEnabledHelper;
	
	protected override void OnEnable(){
		base.OnEnable();
		if(btnEnabledHelper == null){
			btnEnabledHelper = new ButtonEnableHelper(gameObject);
		}
	}

	protected override void Run(Message msg){
		btnEnabledHelper.SetEnabled(enable);
	}
}
