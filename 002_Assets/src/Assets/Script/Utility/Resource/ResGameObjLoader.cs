using UnityEngine;
using System.Collections;

/// <summary>
/// This script load the Game Object from Resource and cache it.
/// When this script awake, the gameobject will be load.
/// </summary>
public class ResGameObjLoader  {
	
	public string resFilePath;
	
	public GameObject resGameObj;
	
	/// <summary>
	/// Loads the GameObj from Resource.
	/// </summary>
	/// <param name='resFilePath'>
	/// if != '', resFilePath = param (override) 
	/// </param>
	public virtual IEnumerator LoadGameObjFromRes(string resFilePath = "") {
		// An empty argument uses the field. A given path applies to this call only and leaves the
		// field unchanged.
		if (resFilePath == string.Empty) 
			resFilePath = this.resFilePath;

		string stopwatchName = string.Format("LoadGameObjFromRes. name={0}.", resFilePath);
		
		StopwatchManager.StartStopwatch(stopwatchName);
		// Null when the path is missing or is not a GameObject. resGameObj is then null, and only
		// a warning is logged.
		resGameObj = Resources.Load(resFilePath, typeof(GameObject)) as GameObject;
		StopwatchManager.StopStopwatch(stopwatchName, true, string.Empty);

		
		if (resGameObj == null) Debug.LogWarning("this.resGameObj == null");
		
		// The load above is synchronous. This yield lets callers wait one step before continuing.
		yield return new WaitForSeconds(0.0f);
	}
}
