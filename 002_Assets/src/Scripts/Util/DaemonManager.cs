using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// シーンをまたいで残すオブジェクト(デーモン)を管理する
/// </summary>
public static class DaemonManager {
	private static List<GameObject> daemons = new List<GameObject>();

	public static void Add(GameObject daemon){
		if(daemon == null || daemons.Contains(daemon)){
			return;
		}
		Object.DontDestroyOnLoad(daemon);
		daemons.Add(daemon);
	}

	public static void Remove(GameObject daemon){
		daemons.Remove(daemon);
	}

	public static void RemoveAll(){
		daemons.Clear();
	}

	public static void SetAllDaemonsActive(bool active){
		daemons.RemoveAll(daemon => daemon == null);
		foreach(GameObject daemon in daemons){
			daemon.SetActive(active);
		}
	}

	public static void SetDaemonsActive(bool active, string name){
		daemons.RemoveAll(daemon => daemon == null);
		foreach(GameObject daemon in daemons){
			if(daemon.name == name){
				daemon.SetActive(active);
			}
		}
	}
}
