/*
 * Base for server responses: it parses a JSON envelope into error, error_code and a data
 * dictionary, and saves, loads or clears the raw text in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

[System.Serializable]
public abstract class BaseJSON
{
	public string json;
	public int error = -1;
	public string error_code;

	public abstract class BaseItem {
		public BaseItem() {}
		protected BaseItem(IDictionary item) {
			if (item != null) {
				VELNELIXClassMapper.Map(this, item);
			}
		}
	}

	protected IDictionary data;

	protected BaseJSON() {}
	protected BaseJSON(string json_txt) {
		Init(json_txt);
	}

	/// <summary>
	/// Null or empty text leaves json unset and error at -1. For example, {"error":0,"data":{...}}
	/// sets error to 0 and fills data.
	/// </summary>
	protected void Init(string json_txt) {
		if (string.IsNullOrEmpty(json_txt)) {return;}

		json = json_txt;

		IDictionary parsed = (IDictionary)Json.Deserialize(json_txt);
		if (parsed == null) {return;}

		if (parsed["error"] != null) {
			error = int.Parse(parsed["error"].ToString());
		}

		if (parsed["data"] != null) {
			data = (IDictionary)parsed["data"];
		}

		if (parsed["error_code"] != null) {
			error_code = parsed["error_code"].ToString();
		}
	}

	protected void SaveJson(string key) {
		PlayerPrefs.SetString(key, json);
	}

	protected static string LoadJson(string key) {
		return PlayerPrefs.GetString(key, null);
	}

	/// <summary>
	/// Only json and error are reset, so data and error_code keep their values.
	/// </summary>
	protected void DeleteJson(string key) {
		PlayerPrefs.DeleteKey(key);
		json = null;
		error = -1;
	}

}
