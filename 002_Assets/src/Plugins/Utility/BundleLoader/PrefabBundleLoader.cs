/*
 * Loads a GameObject asset by name from the inherited bundle asynchronously into prefab, and logs
 * a warning when it is absent.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// load prefab from BuntleFile.
/// </summary>
public class PrefabBundleLoader : BundleLoader {
	
	[HideInInspector]
	public GameObject prefab;
	
	public IEnumerator loadPrefab(string assetName) {
		// Without a bundle the coroutine ends and prefab keeps its earlier value.
		if (bundle == null) yield break;
		
		AssetBundleRequest request = bundle.LoadAsync(assetName, typeof(GameObject));
		yield return request;
		
		prefab = request.asset as GameObject;
		
		if (prefab == null) Debug.LogWarning("Can not load asset: " + assetName);
	}
}
