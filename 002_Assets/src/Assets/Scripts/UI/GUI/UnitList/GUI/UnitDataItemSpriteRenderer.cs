/*
 * Shows a unit's large sprite on a SpriteRenderer. SetGUI takes the field value as a sprite name
 * and starts a coroutine that looks up the "units" asset bundle for it, downloads the bundle if it
 * isn't loaded yet, then loads the sprite named with a "_large" suffix.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(SpriteRenderer))]
public class UnitDataItemSpriteRenderer : DataItemGUIBase {
	private SpriteRenderer spriteRenderer;
	public Vector3 scale = Vector3.one;
	// Use this for initialization
	void Start () 
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	protected override void SetGUI(ObjectMessage objMsg)
	{
		SetUsingFieldValue(objMsg);
		StartCoroutine(loadSprite(fieldValue.ToString()));
		// Scale is applied at once, before the coroutine has finished loading the sprite.
		transform.localScale = scale;
	}
	
	private IEnumerator loadSprite(string spriteName)
	{
		string url = string.Format(Constants.AssetBundle.BundlePaths["units"], spriteName);
		// Indexes the version dictionary directly, so a sprite name with no entry under "units"
		// throws here.
		int ver = CommData.AssetBundleList.assets["units"][spriteName].VersionNumber;
		AssetBundle bundle = AssetBundleManager.getAssetBundle(url, ver);
		if(bundle == null)
		{
			yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(url, ver));
			bundle = AssetBundleManager.getAssetBundle(url, ver);
		}
		Sprite sprite = bundle.Load(spriteName + "_large" ,typeof(Sprite)) as Sprite;
		spriteRenderer.sprite = sprite;
		if(spriteRenderer.sprite != null)
			spriteRenderer.sprite.name = spriteName;
		AssetBundleManager.Unload(url, ver, false);
	}
}
