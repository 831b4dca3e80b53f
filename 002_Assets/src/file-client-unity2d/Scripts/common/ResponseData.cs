/*
 * Parses a raw server reply. A token pass over the JSON picks out the status fields while skipping
 * the data subtree. A regular expression then cuts the data portion out of the raw text into json,
 * which save later stores. Depending on error, the constructor can also switch to a maintenance
 * scene, open a store page, or reset basic info and reload the preloader scene, destroying active
 * objects first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using UnityEngine;
using Velnelix.ServerResponse;

/// <summary>
/// レスポンスデータ.
/// </summary>
[Serializable]
public class ResponseData
{
	/// <summary>
	/// Stays -1 when no error property is read; being nonzero, it still reaches the final switch
	/// but matches no case.
	/// </summary>
	public int error = -1;
	public string error_code;
	public string[] error_keys;
	public string url;
	public int version_status = -1;
	public string json;
	public string wwwText;

	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="text">テキスト.</param>
	public ResponseData(string text)
	{
		this.wwwText = text;
		this.init(text);
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="jsonText">Json text.</param>
	public void init(string jsonText)
	{
		JsonTextReader reader = new JsonTextReader(new StringReader(jsonText));
		while(reader.Read()){
			// data内のjsonは一部除いて文字列格納しない
			if (reader.TokenType == JsonToken.PropertyName && reader.Value.ToString() == "data") {
				// Skip moves past the whole data value, so nothing inside it can set the status
				// fields.
				reader.Skip();
			}
			if (reader.Value != null){
				if(reader.Value.ToString() == "error"){
					// エラーステータス
					reader.Read();
					// A non-numeric value makes int.Parse throw, ending construction.
					error = int.Parse(reader.Value.ToString());
				} else if(reader.Value.ToString() == "error_code"){
					reader.Read();
					error_code = (string)reader.Value;
				} else if (reader.Value.ToString() == "error_keys"){
					List<string> keys = new List<string>();
					// Reads until EndArray or end of input; the array's bracket tokens have no
					// ValueType, so only element values are collected.
					do{
						reader.Read();
						if(reader.ValueType != null){
							keys.Add((string)reader.Value);
						}
					}while(!reader.TokenType.Equals(JsonToken.EndArray) && !reader.TokenType.Equals(JsonToken.None));
					error_keys = keys.ToArray();
				} else if(reader.Value.ToString() == "url") {
					// エラーによって飛ばすURL
					reader.Read();
					url = (string)reader.Value;
				}else if(reader.Value.ToString() == "version_status") {
					// バージョン情報
					reader.Read();
					version_status = int.Parse(reader.Value.ToString());
				}
			}
		}


		// dataで抜いた部分を割り出して文字列データを取る
		jsonText = jsonText.Replace (Environment.NewLine,string.Empty);
		// Needs 0, right before "data". Example: {"error":0,"data":{"a":1},"version_status":2}
		// matches greedily to the last brace, losing the prefix gives {"a":1},"version_status":2},
		// and the next Replace leaves {"a":1}.
		Match match = Regex.Match (jsonText, @"0,.*\""data\"":.*\{.*\}");
		if (match.Success) {
			json = match.Groups [0].Value.Replace ("0,\"data\":", string.Empty).Replace ("0, \"data\":", string.Empty);
			json = Regex.Replace (json, @",\""version_status\"":[0-9]{0,}}", string.Empty);
			// With no version_status, the outer object's closing brace follows the data object,
			// e.g. {"a":1}}, and is trimmed here.
			if (this.version_status == -1) {
				json = json.Substring (0, json.Length - 1);
			}
		}

		// エラーならUrlへ飛ばす
		if (this.error != 0){
			switch(this.error){
				case 3:
					PlayerPrefs.SetString ( "MaintainUrl", this.url);
					DaemonManager.RemoveAll ();
					ClearAllGameObjects();
					Application.LoadLevel ( "sc_maintain");
					break;
				case 2:
					Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
					break;
				case 5:
					ClearAllGameObjects();
					DaemonManager.RemoveAll ();
					DataBasicInfo.ResetData();
					Application.LoadLevel ( "sc_asset_preloader");
					break;
			}
		}
	}
	
	/// <summary>
	/// Clears all game objects.
	/// </summary>
	private void ClearAllGameObjects()
	{
		// FindObjectsOfType returns only active objects, and Destroy takes effect at frame end.
		GameObject[] objects = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach (GameObject obj in objects)
			UnityEngine.Object.Destroy(obj);
	}
	
	/// <summary>
	/// 保存する.
	/// </summary>
	/// <param name="key">Key.</param>
	public void save(string key)
	{
		// Stores only the extracted data text, not the status fields.
		PlayerPrefs.SetString ( key, json);
	}
}
