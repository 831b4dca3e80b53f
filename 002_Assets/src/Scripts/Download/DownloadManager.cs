using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// sc_download: 確認で足りなかったアセットバンドル(AssetBundleList.downloadList)をキャッシュへ落とし、
/// 終わったら "DownloadManager.DownloadCompleted" を送る.
/// </summary>
public class DownloadManager : MonoBehaviour {

	private IEnumerator Start() {
		foreach (KeyValuePair<string, int> bundle in new List<KeyValuePair<string, int>>(AssetBundleList.downloadList)) {
			yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(bundle.Key, bundle.Value));
		}
		AssetBundleList.downloadList.Clear();
		MessageManager.Instance.SendToListeners(new Message("DownloadManager.DownloadCompleted", string.Empty));
	}
}
