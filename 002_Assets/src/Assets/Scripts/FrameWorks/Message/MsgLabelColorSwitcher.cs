/*
 * Colors this GameObject's UILabel with colorOfTrue or colorOfFalse, chosen by the boolean text in
 * each matching message's value.
 */
using UnityEngine;
using NGUI = NGUITools;


public class MsgLabelColorSwitcher : MessageOptionListener {

	protected UILabel uiLabel = null;
	
	public Color colorOfTrue  = Color.white;
    public Color colorOfFalse = Color.white;
	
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
		// bool.Parse accepts only true or false, ignoring case and surrounding spaces. Any other
		// value throws, so senders must put one of these in MessageValue.
		changeColor(bool.Parse(msg.MessageValue));
	}

	protected virtual void changeColor(bool status)
	{
		// There is no RequireComponent here, so without a UILabel messages are accepted and
		// nothing changes.
		if(uiLabel != null) {
			if(status) {
				uiLabel.color = colorOfTrue;
			}else {
				uiLabel.color = colorOfFalse;
			}
		}
	}
}
