using UnityEngine;
using System.Collections;

/// <summary>
/// Create prefab from Resource file and instantiate it. calling GameObject naming without '( )' string.
/// </summary>
public class CreateResPrefabHandler : LoadResGameObjHandler {
	
	public GameObject parent;
	
	protected override void hdrMessage(Message msg)
	{
		StartCoroutine(LoadAndCreate());
	}
	
	/// <summary>
	/// Each step is awaited in order: load from Resources, instantiate under parent, then send
	/// SubLoading.LoadPrefabFinished with the loaded object's name.
	/// </summary>
	private IEnumerator LoadAndCreate()
	{
		yield return StartCoroutine(resGameObjLoader.LoadGameObjFromRes());
		yield return StartCoroutine(AsyncTool.CreatePrefab(resGameObjLoader.resGameObj, parent));
		
		MessageManager.Instance.SendToListeners(new Message("SubLoading.LoadPrefabFinished", resGameObjLoader.resGameObj.name), null);
	}
}
