using Newtonsoft.Json;
using UnityEngine;
/// <summary>
/// ローカルストレージ。
/// </summary>
public class LocalStorage <T> {
	/// <summary>
	/// 保存名
	/// </summary>
	/// <value>The storage key.</value>
	public static string StorageKey {
		get
		{
			// Example: DataRanking gives "LocalStorageKey_DataRanking". A namespaced type includes
			// its namespace, as in "LocalStorageKey_Velnelix.ServerResponse.DataScenario".
			// Renaming or moving a type orphans its saved data.
			return "LocalStorageKey_" + typeof(T).ToString();	
		}
	}
	
	/// <summary>
	/// データを保存する.
	/// </summary>
	/// <param name="json">保存文字列.</param>
	public void save( string json = null ) {
		if (null == json)
		{
			// Without an argument, the whole object, including subclass public fields, is
			// serialized with Newtonsoft.
			json = JsonConvert.SerializeObject(this);
		}
		PlayerPrefs.SetString (StorageKey, json);
	}
	
		
	/// <summary>
	/// ファイル名とクラス型からローカルストレージからJsonデータの取得.
	/// </summary>
	/// <returns>The from json.</returns>
	public static T LoadFromJson() {
		// Any parse failure is logged and yields default(T), which is null for classes.
		string jsonText =  PlayerPrefs.GetString (StorageKey);
		try{
			return JsonConvert.DeserializeObject<T> (jsonText);
		}catch(System.Exception e){
			Debug.LogWarning(typeof(T).Name + ">>\n" + e.Message + "\n" + e.StackTrace );
			return default(T);
		}
	}
	
	/// <summary>
	/// ファイル名とクラス型からローカルストレージからJsonデータの取得.
	/// </summary>
	/// <returns>The from json.</returns>
	public static T LoadFromJson(string localFile) {
		// Loads Resources/LocalData/<localFile>. A missing asset leaves response null, and the
		// resulting NullReferenceException is caught, so this returns default(T).
		TextAsset response = Resources.Load ("LocalData/" + localFile) as TextAsset;
		try{
			return JsonConvert.DeserializeObject<T> (response.text);
		}catch(System.Exception e){
			Debug.LogWarning(typeof(T).Name + ">>\n" + e.Message + "\n" + e.StackTrace );
			return default(T);
		}
	}

	/// <summary>
	/// 現在のデータを消去する.
	/// </summary>
	public static void Delete()
	{
		PlayerPrefs.DeleteKey(StorageKey);
	}
}
