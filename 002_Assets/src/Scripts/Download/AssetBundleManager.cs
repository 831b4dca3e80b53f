using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ダウンロードしたアセットバンドルを URL とバージョンごとに保持する.
/// </summary>
public class AssetBundleManager : MonoBehaviour {

	private static AssetBundleManager mInstance;

	//! 読み込み済みのアセットバンドル
	private static Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

	// コルーチン実行用のインスタンス.
	public static AssetBundleManager Instance {
		get {
			if (mInstance == null) {
				GameObject go = new GameObject("_AssetBundleManager");
				DaemonManager.Add(go);
				mInstance = go.AddComponent<AssetBundleManager>();
			}
			return mInstance;
		}
	}

	private static string KeyName(string url, int version) {
		return url + "#" + version;
	}

	// 読み込み済みのアセットバンドルを取得する(無ければnull).
	public static AssetBundle getAssetBundle(string url, int version) {
		AssetBundle bundle;
		if (bundles.TryGetValue(KeyName(url, version), out bundle)) {
			return bundle;
		}
		return null;
	}

	// キャッシュから、無ければサーバーからアセットバンドルを読み込む.
	public static IEnumerator downloadAssetBundle(string url, int version) {
		string keyName = KeyName(url, version);
		if (bundles.ContainsKey(keyName)) {
			yield break;
		}
		using (WWW www = WWW.LoadFromCacheOrDownload(url, version)) {
			yield return www;
			if (!string.IsNullOrEmpty(www.error)) {
				Debug.LogWarning("WWW download: " + url + "\n" + www.error);
				yield break;
			}
			bundles[keyName] = www.assetBundle;
		}
	}

	// アセットバンドルを解放する.
	public static void Unload(string url, int version, bool allObjects) {
		string keyName = KeyName(url, version);
		AssetBundle bundle;
		if (bundles.TryGetValue(keyName, out bundle)) {
			if (bundle != null) {
				bundle.Unload(allObjects);
			}
			bundles.Remove(keyName);
		}
	}

	// 全てのアセットバンドルを解放する.
	public static void UnloadAll() {
		foreach (AssetBundle bundle in bundles.Values) {
			if (bundle != null) {
				bundle.Unload(false);
			}
		}
		bundles.Clear();
	}
}
