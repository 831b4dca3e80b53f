/*
 * Builds the MasterAudio object from a prefab loaded from Resources, renames the new object and
 * registers it with DaemonManager.
 */
using UnityEngine;

/// <summary>
/// 基于prefab的MasterAudioExtend管理器。
/// </summary>
public class MasterAudioExtend 
{
	public static string AUDIO_CENTER_TAG = "Audio Center";

	/// <summary>
	/// 默认Prefab名字。
	/// </summary>
	protected static string DEF_MASTER_AUDIO_NAME = "MasterAudio";
	
	/// <summary>
	/// 默认Prefab的全路径名字。
	/// </summary>
	protected static string MASTER_AUDIO_PREFAB_PATH = "Prefab/Audio/AudioCenterAll";

	protected static object lockObj = new object();

	/// <summary>
	/// 从Resources里读取并生成Prefab。
	/// </summary>
	/// <returns>生成的Prefab的游戏对象。</returns>
	protected static GameObject CreatePrefabFromResources()
	{		
		// The lock lets only one caller at a time load and instantiate the prefab.
		lock (lockObj) 
		{
			GameObject prefab = Resources.Load(MASTER_AUDIO_PREFAB_PATH) as GameObject;
			if(prefab != null)
			{
				// The created object is renamed to DEF_MASTER_AUDIO_NAME, so it appears under that
				// name whatever the prefab's own name is.
				GameObject goMasterAudio = UITools.createPrefab(prefab, null);
				if(goMasterAudio != null)
				{
					goMasterAudio.name = DEF_MASTER_AUDIO_NAME;
				}
				return goMasterAudio;
			}
			return null;
		}
	}

	/// <summary>
	/// Creates the master audio.
	/// </summary>
	/// <returns>The master audio.</returns>
	public static MasterAudio CreateMasterAudio()
	{
		GameObject go = CreatePrefabFromResources();

		DaemonManager.Add(go);

		// The result is the MasterAudio component of the new object, or null when the prefab could
		// not be loaded or created.
		if(go != null)
		{
			return go.GetComponent<MasterAudio>();
		}
		else
		{
			return null;
		}
	}
}
