/*
 * Loads a scenario background or performer image from an asset bundle into a UITexture. It runs on
 * Start when autoRun is set, or when a caller runs SetLoaderDataAndStart as a coroutine.
 * Downloading and texture lookup are inherited from TextureBundleLoader, which leaves the result
 * in texture.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using System;

public class ScenarioTextureLoader : TextureBundleLoader {
	public enum TextureType
	{
		Background,
		Preformer
	}
	public TextureType imageType;
	public string imageID = string.Empty;
	public UITexture uiTexture;
	public bool autoRun = false;
	
	void Awake()
	{
		if (uiTexture == null) {
			uiTexture = GetComponent<UITexture>();
		}
	}
	
	void Start()
	{
		if (autoRun) {
			// The autoRun path keeps the native size off and moves the widget to the origin.
			StartCoroutine(SetLoaderDataAndStart(imageID, false, true));
		}
	}
	
	public IEnumerator SetLoaderDataAndStart(string _imageID,
                                            bool makePixelPerfect, bool resetPos)
	{
		if (uiTexture == null) {
			Debug.LogWarning("Please check Scenario Texture Loader UItexture");
			yield break;
		} 
		
		if (string.IsNullOrEmpty (_imageID)) {
			Debug.LogWarning("Please check Scenario Texture Loader image id");
			yield break;
		}
		
		string path = string.Empty;
		
		//背景位置は全部missionbg
		if (imageType == TextureType.Background) {
			// The folder is chosen by imageType, and every background uses missionbg.
			path = "missionbg";

		} else if (imageType == TextureType.Preformer) {
			path = "scenario_character";
		}
		
		// Variants share the base bundle: an ID of bg01_sky downloads bundle bg01 but loads
		// texture bg01_sky.
		string bundleName = _imageID.Replace("_sky", string.Empty);
		yield return StartCoroutine(DownloadBundle(path, bundleName));
		LoadTexture (_imageID);
		
		
		if (texture != null) {
			
			uiTexture.mainTexture = texture;
			
			if (makePixelPerfect) {
				uiTexture.MakePixelPerfect();
			}
			
			if (resetPos) {
				uiTexture.transform.localPosition = Vector3.zero;
			}
			
			uiTexture.enabled = true;
		} else {
			// A failed load hides the widget rather than leaving it enabled with no new texture.
			uiTexture.enabled = false;
		}
		
	}
}
