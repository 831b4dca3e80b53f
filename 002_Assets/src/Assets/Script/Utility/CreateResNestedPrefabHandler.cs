using UnityEngine;
using System.Collections;

/// <summary>
/// Create prefab from Resource file and instantiate it. calling GameObject naming without '( )' string.
/// </summary>
public class CreateResNestedPrefabHandler : LoadResGameObjHandler {
	
	public GameObject parent;
	
	protected override void hdrMessage(Message msg)
	{
		StartCoroutine(LoadAndCreate());
	}
	
	/// <summary>
	/// Each step is awaited in order: load from Resources, create the nested prefab under parent,
	/// then send SubLoading.LoadNestedPrefabFinished with the loaded object's name.
	/// </summary>
	private IEnumerator LoadAndCreate()
	{
		yield return StartCoroutine(resGameObjLoader.LoadGameObjFromRes());
		yield return StartCoroutine(AsyncTool.CreateNestedPrefab(resGameObjLoader.resGameObj, parent));
		
		MessageManager.Instance.SendToListeners(new Message("SubLoading.LoadNestedPrefabFinished", resGameObjLoader.resGameObj.name), null);
	}
}
