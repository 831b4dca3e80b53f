/*
 * On click, broadcasts messageName carrying elementType's text as the value.
 */
using UnityEngine;

public class ButtonUnitFilterHandler : MsgElemTypeHandler{
	[HideInInspector]
	public string editorHeaderName = "Send Msg On Click";

	protected virtual void Start () {
	}
	
	protected virtual void OnClick(){
		MessageManager.Instance.SendToListeners(new Message(messageName, elementType.ToString()), null);
	}
}
