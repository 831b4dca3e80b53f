/*
 * When it starts, loads the Resources texture named textureName plus "_" plus the localized
 * "lang_flag", then makes the widget pixel-perfect.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class LocalizeTexture : MonoBehaviour {
	public string textureName;
	
	private UITexture uiTexture;
	
	void Start() {
		uiTexture = GetComponent<UITexture>();
        string suffix = Localization.instance.Get ("lang_flag");
        uiTexture.mainTexture = (Texture) (Resources.Load(textureName + "_" + suffix) as Texture2D);
		uiTexture.MakePixelPerfect();
	}
}
