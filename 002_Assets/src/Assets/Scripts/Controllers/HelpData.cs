/*
 * Holds help entries in insertion order, each linked to its neighbours so a viewer can step to the
 * previous or next entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class HelpData {
	public int id;
	public int type;
	public HelpData prev;
	public HelpData next;
	public string desc = "desc";
	public string img = "img";
	public string content = string.Empty;
}

public class HelpDataList {
	public List<HelpData> dataList;

	public HelpDataList () {
		dataList = new List<HelpData> ();
	}

	/// <summary>
	/// Links the new entry after the current last one before appending, so the first entry keeps a
	/// null prev.
	/// </summary>
	public void Add (HelpData Data) {
		if (dataList.Count > 0) {
			HelpData lastData = dataList [dataList.Count - 1];
			Data.prev = lastData;
			lastData.next = Data;
		}
		dataList.Add (Data);
	}

	/// <summary>
	/// Linear search: with duplicate ids the earliest added entry wins, and an unknown id returns
	/// null.
	/// </summary>
	public HelpData Get (int ID) {
		foreach (HelpData data in dataList) {
			if (data.id == ID) {
				return data;
			}
		}
		return null;
	}
}
