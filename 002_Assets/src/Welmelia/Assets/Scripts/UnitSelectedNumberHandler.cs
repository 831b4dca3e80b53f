/*
 * Shows a unit's selection number as generated images over a background sprite; the text "0" hides
 * all of them instead.
 */
using UnityEngine;

[RequireComponent(typeof(ImageNumberGenerator))]
public class UnitSelectedNumberHandler : MessageBehaviour{
	private ImageNumberGenerator imgNumGenerator;
	public SpriteRenderer backgroundSprite;
	
	protected override void OnAwake(){
		base.OnAwake();
		imgNumGenerator = GetComponent<ImageNumberGenerator>();
	}
	public void updateNumber(string num){
		if (num == "0"){
			childrenSpriteEnable(false);
			backgroundSprite.enabled = false;
			return;
		}

		imgNumGenerator.generate(num);
		childrenSpriteEnable(true);
		backgroundSprite.enabled = true;

	}
	/// <summary>
	/// Toggles every UITexture, UISprite and SpriteRenderer on active objects in this hierarchy,
	/// which covers the digit images made by the generator.
	/// </summary>
	public void childrenSpriteEnable(bool enable){
		UITexture[] children = transform.GetComponentsInChildren<UITexture>();
		foreach(UITexture child in children){
			child.enabled = enable;
		}

		UISprite[] children2 = transform.GetComponentsInChildren<UISprite>();
		foreach(UISprite child in children2){
			child.enabled = enable;
		}

		SpriteRenderer[] children3 = transform.GetComponentsInChildren<SpriteRenderer>();
		foreach(SpriteRenderer child in children3){
			child.enabled = enable;
		}

	}
}
