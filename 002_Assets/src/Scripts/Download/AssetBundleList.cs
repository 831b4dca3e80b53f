using UnityEngine;
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

/// <summary>
/// アセットバンドルリストダウンロードクラス.
/// </summary>
public class AssetBundleList : BaseRequest, IDownloadQueue {

	private string downloadBundleName;
    public string assetBundleListName = "bundleControlJSONFile.json";

	/*! @name 外部公開データ -------------------------------------------------*/
	//! アセットバンドルのリスト情報
    public static DataAssetBundleList bundleList = new DataAssetBundleList();

	/*! @name ダウンロードキュー機能 ------------------------------------------*/
	//! ダウンロードしなければならないアセットバンドル一覧
	public static Dictionary<string,int> downloadList = new Dictionary<string,int>();

	/*! @name 関数 ------------------------------------------------------------*/

	// ダウンロード開始関数.
	public IEnumerator StartDownload() {
		// まず全てのリストを取得する.
		yield return StartCoroutine(request());
	}

	// リクエスト
	public override IEnumerator request(params object[] param) {
		// ダウンロードキューを追加
		Messenger.SendToListeners(new Message("DownloadManager.AddQueueCount", Constants.AssetBundle.BundlePaths.Count.ToString()), null );
		// One queue count is announced per BundlePaths entry, matching the one list request made
		// for each entry below.
		foreach( KeyValuePair<string, string> dict in Constants.AssetBundle.BundlePaths ) {
			// 1つずつ処理する.
			downloadBundleName = dict.Key;
			// Each request must finish before the next starts, because sendRequest and
			// succeedCallBack both read the shared downloadBundleName field.
			yield return StartCoroutine(base.request());
		}
		// 保存する
		bundleList.save();
	}
	// リスト取得リクエストを送信する.
	protected override IEnumerator sendRequest(params object[] args) {
		// The list URL is BaseURL, then the bundle key, then "/", then the list file name.
		initRequest(Constants.AssetBundle.BaseURL + downloadBundleName + "/" + assetBundleListName, null, 40f );
		yield return StartCoroutine(wwwRequest());
	}
	// レスポンス成功したとき.
	protected override void succeedCallBack(ResponseData responseData) {
		// JSON気がするので JSONとして扱う.
		JObject obj = JObject.Parse( responseData.json );
		// Replaces any list stored earlier under this bundle name.
		bundleList.add( downloadBundleName, obj );
		// the last list's answer completes the download check, which leaves the level before the loop's end
		bundleList.save();
	}
}
