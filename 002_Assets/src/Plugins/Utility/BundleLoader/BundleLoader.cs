using UnityEngine;
using System.Collections;

/// <summary>
/// download BundleFile by path and bundle name.
/// </summary>
public class BundleLoader : MonoBehaviour {
	
	[HideInInspector]
	public AssetBundle bundle;
	
	public IEnumerator DownloadBundle(string path, string bundleName) {
		bundle = null;
		
		if (CommData.AssetBundleList == null
			|| !CommData.AssetBundleList.assets.ContainsKey(path)
			|| !CommData.AssetBundleList.assets[path].ContainsKey(bundleName)) {
			Debug.LogWarning("Missing bundle version : " + path + " , " + bundleName);
			yield break;
		}
		
		string url = string.Format(Constants.AssetBundle.BundlePaths[path], bundleName);
		int version = CommData.AssetBundleList.assets[path][bundleName].VersionNumber;
		
		bundle = AssetBundleManager.getAssetBundle(url, version);
		if (bundle == null) {
			yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(url, version));
			bundle = AssetBundleManager.getAssetBundle(url, version);
		}
	}
	
	/// <summary>
	/// release the downloaded bundle.
	/// </summary>
	public void Unload(bool unloadAllLoadedObjects) {
		if (bundle != null) {
			bundle.Unload(unloadAllLoadedObjects);
			bundle = null;
		}
	}
}
