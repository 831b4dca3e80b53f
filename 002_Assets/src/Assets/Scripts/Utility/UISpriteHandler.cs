/*
 * Changes the sprite to the name carried by each message with the configured name, and registers
 * the listener each time the component is enabled.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class UISpriteHandler :  MessageOptionBaseHandler
{
	private UISprite uiSprite;
	
	void OnEnable()
	{
		Messenger.RegisterListener(new Listener(messageName, this.gameObject, "updateSprite"));
		
		uiSprite = GetComponent<UISprite>();
	}
	
	protected virtual void updateSprite(Message m)
	{
		uiSprite.spriteName = m.MessageValue;
	}
}
