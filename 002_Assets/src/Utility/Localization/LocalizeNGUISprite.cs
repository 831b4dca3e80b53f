/*
 * When it starts, sets the sprite name to textureName plus "_" plus the localized "lang_flag"
 * value.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class LocalizeNGUISprite : MonoBehaviour {
	public string textureName;

	private UISprite uiSprite;
	
	void Start() {
		uiSprite = GetComponent<UISprite>();
        string suffix = Localization.instance.Get ("lang_flag");
        uiSprite.spriteName = textureName + "_" + suffix;
	}
}
