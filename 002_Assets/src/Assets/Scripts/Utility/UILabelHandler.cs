/*
 * Sets the label's text to the value of each message with the configured name, and registers the
 * listener each time the component is enabled.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class UILabelHandler: MessageOptionBaseHandler
{
	private UILabel uiLabel;



	void OnEnable()
	{
		Messenger.RegisterListener(new Listener(messageName, this.gameObject, "updateLabelText"));
		
		uiLabel = GetComponent<UILabel>();
	}
	
	protected virtual void updateLabelText(Message m)
	{
		uiLabel.text = m.MessageValue;
	}
}
