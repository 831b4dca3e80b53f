/*
 * Keeps the parsed asset lists keyed by list name, each mapping a bundle name to its info, plus a
 * running count of every entry added through add.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class DataAssetBundleList : LocalStorage<DataAssetBundleList> {

	/*! アセットバンドルごとのリスト */
	public Dictionary< string, Dictionary<string, AssetInfo> > assets = new Dictionary<string, Dictionary<string, AssetInfo>>();
	// アセットの総数
	public int totalBundleCount = 0;

	/*! 個別のアセット情報 */
	public class AssetInfo {
		public string BundleName;
		public int VersionNumber;
	}

	public void add( string bundleName, JObject data ) {
		// Initialze Dictionary 
		assets[bundleName] = new Dictionary<string, AssetInfo>();
		foreach( JObject item in data["items"] ) {
			// Dictionary.Add throws if one list has two items with the same BundleName; each item
			// is deserialized whole, keeping only the fields AssetInfo declares.
			assets[bundleName].Add( item["BundleName"].ToString(), JsonConvert.DeserializeObject<AssetInfo>(item.ToString()) );
		}
		// 総数加算
		totalBundleCount += assets[bundleName].Count;
	}
}
