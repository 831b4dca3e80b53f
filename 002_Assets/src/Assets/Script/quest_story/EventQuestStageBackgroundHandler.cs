/*
 * Loads an event stage's banner into this object's UITexture. The texture stays hidden from Awake
 * until setStageImg has downloaded the language-specific eventquest_banner bundle and found a
 * texture named after the stage id. It is then shown at pixel-perfect size; otherwise only a
 * warning is logged.
 */
using UnityEngine;
using System.Collections;

public class EventQuestStageBackgroundHandler : TextureBundleLoader
{
	UITexture backgroundTexture;

	void Awake()
	{
		backgroundTexture = GetComponent<UITexture>();
		backgroundTexture.enabled = false;
	}

	public IEnumerator setStageImg(string stageID)
	{
		string lan = Localization.instance.Get ("lang_flag");

		yield return StartCoroutine (DownloadBundle ("eventquest_banner", "eventquest_banner_" + lan));

		string textureName = stageID;

		LoadTexture(textureName);
		if (texture != null)
		{
			backgroundTexture.enabled = true;
			backgroundTexture.mainTexture = texture;
			backgroundTexture.enabled = true;
			backgroundTexture.MakePixelPerfect();
		}
		else
		{
			Debug.LogWarning("Can not load texture: " + textureName);
		}
	}
}
