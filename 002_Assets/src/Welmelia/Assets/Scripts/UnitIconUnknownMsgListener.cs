/*
 * Keeps the inherited handling of ObjectMessages, which shows the carried unit. Any other message
 * on messageName instead shows a fixed placeholder sprite loaded from Resources and clears the
 * background and element sprites.
 */
using UnityEngine;

public class UnitIconUnknownMsgListener : UnitIconMsgListener {
	protected const string STR_UNKNOWN_UNIT_ICON_NAME = "img_afterevo";
	
	protected override void OnEnable()
	{
		base.OnEnable();
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
	}

	protected override void onReceiveMsg(Message msg){
		setUnknowIcon();
		
		removeBackground();
		
		removeElementType();
	}
	
	protected virtual void setUnknowIcon(){
		SpriteRenderer iconRenderer = transform.Find("Icon").GetComponent<SpriteRenderer>();

		string spriteName = "img/unit/img_afterevo";
		iconRenderer.sprite = Resources.Load(spriteName, typeof(Sprite)) as Sprite;
		if(iconRenderer.sprite == null) {
			Debug.LogWarning("missing resources: " + spriteName );
		}
	}
	
	/// <summary>
	/// These helpers look up the child on each call rather than using the renderers cached by the
	/// base class.
	/// </summary>
	protected virtual void removeBackground(){
		SpriteRenderer bgRenderer = transform.Find("Sprite Background").GetComponent<SpriteRenderer>();
		if(bgRenderer != null) {
			bgRenderer.sprite = null;
		}
	}
	
	protected virtual void removeElementType(){
		SpriteRenderer elementRenderer = transform.Find("Sprite Element Type").GetComponent<SpriteRenderer>();
		if(elementRenderer != null) {
			elementRenderer.sprite = null;
		}
	}
	
}
