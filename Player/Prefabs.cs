using UnityEngine;

/// <summary>
/// The prefabs that the game loads from Resources, made in code (the project has no prefab files): the host's
/// part of what Unity's asset database would hand the game. Each part of the game adds its own in its own file.
/// </summary>
public static partial class Prefabs
{
	/// <summary>Registers every prefab at the Resources path the game loads it from.</summary>
	public static void Register()
	{
		RegisterShops();
		RegisterSummon();
		RegisterMessageBox();
		RegisterAudio();
		RegisterHome();
		RegisterUnits();
		RegisterQuest();
		RegisterBattle();
		RegisterSocial();
	}

	/// <summary>A prefab: an object that is an asset, not a part of the scene, loadable at the path.</summary>
	static GameObject Prefab(string path)
	{
		GameObject go = Host.CreatePrefab(path.Substring(path.LastIndexOf('/') + 1));
		Host.AddResource(path, go);
		return go;
	}

	/// <summary>A child object under the parent.</summary>
	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}
}
