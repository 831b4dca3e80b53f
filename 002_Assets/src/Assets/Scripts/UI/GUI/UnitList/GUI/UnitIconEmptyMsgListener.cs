/*
 * On any message received through the base listener, turns the icon into an empty slot: the icon
 * becomes emptySprite at unit scale, and the background and element sprites are cleared. Each
 * setter skips a renderer that isn't assigned.
 */
using UnityEngine;

public class UnitIconEmptyMsgListener : UnitIconMsgListener 
{
	public Sprite emptySprite;
	public SpriteRenderer iconRenderer;
	
	override protected void onReceiveMsg(Message msg)
	{
		SetIcon(emptySprite);
		SetBackground(null);
		SetElement(null);
	}
	
	protected virtual void SetIcon(Sprite newSprite)
	{
		if (iconRenderer!= null)
		{
			iconRenderer.sprite = newSprite;
			iconRenderer.transform.localScale = Vector3.one;
		}
	}
	
	protected virtual void SetBackground(Sprite newSprite)
	{
		if (backgroundRenderer != null)
			backgroundRenderer.sprite = newSprite;
	}
	
	protected virtual void SetElement(Sprite newSprite)
	{
		if (elementRenderer!= null)
			elementRenderer.sprite = newSprite;
	}
}
