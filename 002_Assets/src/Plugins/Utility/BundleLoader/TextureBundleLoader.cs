/*
 * Loads a Texture2D synchronously by name from the inherited bundle and remembers the names that
 * failed.
 */
using UnityEngine;

/// <summary>
/// Loads the texture from BundleFile.
/// </summary>
public class TextureBundleLoader : BundleLoader {
	
	/// <summary>
	/// Static, so a name that fails once is skipped by every instance afterwards, and texture is
	/// then left untouched.
	/// </summary>
	private static System.Collections.Generic.List<string> IgnoreList = new System.Collections.Generic.List<string>();
	
	[HideInInspector]
	public Texture2D texture;
	
	public void LoadTexture(string assetName) {
		if (IgnoreList.Contains(assetName)) return;
		
		if (bundle == null) return;
		
		texture = bundle.Load(assetName, typeof(Texture2D)) as Texture2D;
		
		if (texture == null) 
		{
			Debug.LogWarning("Can not load asset: " + assetName);
			IgnoreList.Add(assetName);
		}

	}
}
