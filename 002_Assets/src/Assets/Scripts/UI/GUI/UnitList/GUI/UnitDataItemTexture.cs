/*
 * Displays a unit image on an NGUI UITexture, loaded from the "units" asset bundle under the field
 * value plus "_" and unitType. A "UnitList.DisplayProfile" message toggles the texture and clears
 * it when hidden. LoadTexture downloads the bundle when it isn't loaded, then can make the texture
 * pixel perfect and override its size before enabling it. destroyTexture drops the texture and
 * asks Unity to unload unused assets.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UITexture))]
public class UnitDataItemTexture : DataItemGUIBase 
{
	private UITexture			uiTexture;
	public Vector2				size = Vector2.zero;
	public bool					makePixelPerfect = true;
	public string 				unitType = "large";
	
	private void Start()
	{
		MessageManager.Instance.RegisterListener(new Listener("UnitList.DisplayProfile", gameObject, DisplayProfile));
		uiTexture = GetComponent<UITexture>();
	}
	
	void DisplayProfile(Message msg)
	{
		bool value = bool.Parse(msg.MessageValue);
		uiTexture.enabled = value;
		if (!value)
			uiTexture.mainTexture = null;
	}
	
	protected override void SetGUI(ObjectMessage objMsg)
	{
		SetUsingFieldValue(objMsg);
		StartCoroutine(LoadTexture(fieldValue.ToString()));
	}
	
	IEnumerator LoadTexture(string spriteName)
	{
		string url = string.Format(Constants.AssetBundle.BundlePaths["units"], spriteName) ;
		// Version falls back to 1 when the sprite name has no entry in the asset list.
		int ver = 1;
		if (CommData.AssetBundleList.assets["units"].ContainsKey(spriteName))
				ver = CommData.AssetBundleList.assets["units"][spriteName].VersionNumber;
		AssetBundle bundle = AssetBundleManager.getAssetBundle(url, ver);
		if(bundle == null)
		{
			yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(url, ver));
			bundle = AssetBundleManager.getAssetBundle(url, ver);
		}
		uiTexture.mainTexture =  bundle.Load(spriteName + "_" + unitType) as Texture2D;
		
		if (makePixelPerfect)
			uiTexture.MakePixelPerfect();
				
		// A zero size keeps whatever size MakePixelPerfect or the existing widget gave.
		if (size != Vector2.zero)
		{
			uiTexture.width = (int) size.x;
			uiTexture.height = (int) size.y;
		}
		
		uiTexture.enabled = true;
	}
	
	public void destroyTexture()
	{
		if (uiTexture.mainTexture!= null)
		{
			uiTexture.mainTexture = null;
			Resources.UnloadUnusedAssets();
		}
	}
	
}
