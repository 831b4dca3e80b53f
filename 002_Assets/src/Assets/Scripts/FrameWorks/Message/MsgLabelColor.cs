/*
 * On any message it receives, tints the UILabel on the same object with newColor through the
 * overridable changeColor, using the label cached in OnAwake.
 */
using UnityEngine;


[RequireComponent( typeof(UILabel) )]
public class MsgLabelColor : MessageOptionListener {

	protected UILabel uiLabel = null;
	
	public Color newColor = Color.white;

	protected override void OnAwake ()
	{
		base.OnAwake();
		uiLabel = GetComponent<UILabel>();
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy();
	}

	protected override void onReceiveMsg (Message msg)
	{
		changeColor();
	}
	
	protected virtual void changeColor()
	{
		if(uiLabel != null) {
			uiLabel.color = newColor;	
		}
	}
}
