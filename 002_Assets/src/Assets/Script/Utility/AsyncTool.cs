using UnityEngine;
using System.Collections;

/// <summary>
/// Create prefab instance over frames. calling GameObject naming without '( )' string.
/// </summary>
public class AsyncTool {
	
	private const string CLONE_SUFFIX = "(Clone)";
	
	public static IEnumerator CreatePrefab(GameObject prefab, GameObject parent)
	{
		yield return null;
		
		GameObject inst = UITools.createPrefab(prefab, parent == null ? null : parent.transform);
		if (inst != null) {
			inst.name = prefab.name;
		}
	}
	
	public static IEnumerator CreateNestedPrefab(GameObject prefab, GameObject parent)
	{
		yield return null;
		
		GameObject inst = UITools.createPrefab(prefab, parent == null ? null : parent.transform);
		if (inst != null) {
			inst.name = prefab.name;
			yield return null;
			
			foreach (Transform child in inst.GetComponentsInChildren<Transform>(true)) {
				if (child.name.EndsWith(CLONE_SUFFIX)) {
					child.name = child.name.Substring(0, child.name.Length - CLONE_SUFFIX.Length);
				}
			}
		}
	}
}
