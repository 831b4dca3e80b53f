/*
 * On any message it receives, sets the text of the UILabel on the same object to newText, using
 * the label cached in OnAwake.
 */
using UnityEngine;

[RequireComponent( typeof(UILabel) )]
public class MessageChangeUILabel : MessageOptionListener {
	
	private UILabel uiLabel = null;
	public string newText = string.Empty;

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
		if ( uiLabel != null )
			uiLabel.text = newText;
	}

}
