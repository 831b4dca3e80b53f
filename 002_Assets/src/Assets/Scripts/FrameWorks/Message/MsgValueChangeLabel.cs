/*
 * When name and value match, passes newText with this GameObject to UITools.setLabelText.
 */
using UnityEngine;

public class MsgValueChangeLabel : MsgOptionObjListener {
	
	public string newText = string.Empty;

	protected override void OnAwake ()
	{
		base.OnAwake();
	}

	protected override void OnDisable ()
	{
		base.OnDisable();
	}

	protected override void onReceiveMsg (Message msg)
	{
		UITools.setLabelText(gameObject, newText);
	}
}
