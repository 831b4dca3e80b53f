/*
 * Before loading a level, unregisters each found GameObject from DaemonManager and destroys it.
 */
using UnityEngine;

public static class ClearToLoadLevel {
	public static void NextLevel(string levelName){

		ClearGameobject();
		
		Application.LoadLevel(levelName);		
	}

	public static void ClearGameobject(){
		GameObject[] objs = Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach(GameObject m in objs){
			DaemonManager.Remove(m);
			Object.Destroy(m);
		}
	}
}
