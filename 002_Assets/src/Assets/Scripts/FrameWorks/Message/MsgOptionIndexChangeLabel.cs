/*
 * When a message matches messageName and, ignoring case, messageValue, sets the UILabel text to
 * the Localization entry for key newIndex. Listening follows enable and disable, with a fresh
 * listener each time the component is enabled.
 */
using UnityEngine;

[RequireComponent( typeof(UILabel) )]
public class MsgOptionIndexChangeLabel : MsgOptionObjListener {

	private UILabel uiLabel = null;
	public string newIndex = string.Empty;

	protected override void OnAwake ()
	{
		base.OnAwake();
		uiLabel = GetComponent<UILabel>();
	}

	protected override void OnDisable ()
	{
		base.OnDisable();
	}
	
	protected override void OnEnable ()
	{
		//for refresh for setting language
		registerListener();
	}

	protected override void onReceiveMsg (Message msg)
	{
		if ( uiLabel != null )
			uiLabel.text = Localization.instance.Get(newIndex);
	}

}
