/*
 * Loads the language-specific banner bundle and shows the sprite for a lottery ID on the attached
 * UITexture, or hides the texture when no sprite loads.
 */
using System.Collections;
using UnityEngine;

public class GachaUITextureLoader : SpriteBundleLoader
{
	private UITexture uiTexture;
	private string langFlag = "ja_JP";
	public string spriteNameFormat = "summon_banner_{0}";

	void Awake()
	{
		uiTexture = GetComponent<UITexture>();
		langFlag = Localization.instance.Get("lang_flag");
	}

	public IEnumerator loadAssetBundle()
	{
		yield return StartCoroutine(DownloadBundle("banner", string.Concat("summon_banner_", langFlag)));
	}

	public IEnumerator setTexture(int lotteryID)
	{
		yield return StartCoroutine(DownloadBundle("banner", string.Concat("summon_banner_", langFlag)));

		// langFlag is appended to the format as literal text, so lotteryID 3 with "ja_JP" and the
		// default format gives "summon_banner_3_ja_JP".
		string assetName = string.Format(spriteNameFormat + "_" + langFlag, lotteryID, langFlag);
		yield return StartCoroutine(LoadSprite(assetName));
		if (uiTexture == null) yield break;
		if (sprite != null)
		{
			uiTexture.mainTexture = sprite.texture;
			uiTexture.MakePixelPerfect();
			uiTexture.enabled = true;
		}
		else
		{
			uiTexture.enabled = false;
		}
		yield break;
	}
}
