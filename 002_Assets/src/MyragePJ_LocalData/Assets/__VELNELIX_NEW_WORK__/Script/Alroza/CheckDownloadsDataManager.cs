/*
 * Checks every asset bundle in the bundle list against Unity's cache once all download queues have
 * finished, then either opens the download scene or announces completion. Start activates the
 * queue object and starts each IDownloadQueue child. Queues report their sizes through the
 * AddQueueCount message and their progress through Downloaded. When the downloaded count reaches
 * the summed total, CalculateDownloadAssetData fills AssetBundleList.downloadList, leaving out
 * bundles of ignored categories and URLs tagged with another language.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

public class CheckDownloadsDataManager : MonoBehaviour {
	[Flags]
	private enum AssetList {
		Units = 0,
		Story = 1 << 0,
		Gacha = 1 << 2,
		MissionBG = 1 << 3,
		EventQuestBG = 1 << 4,
		Equipment = 1 << 5,
		EventQuestBanner = 1 << 6,
		ScenarioPerformer = 1 << 7,
		ScenarioBackground = 1 << 8,
		SummonADBanner = 1 << 9,
	}

	private enum LangFlag {
		ja_JP = 0,
		en_US = 1,
		zh_TW = 2,
	}
	
	public GameObject assetListDownloadProcess;

	private MessageRegisterHelper msgHelp;

	private FieldInfo[] fields = typeof(Constants.AssetBundle.PathName).GetFields();

	/// <summary>
	/// Categories skipped when building the download list; Units is 0, so a bundle of that category
	/// can never match the mask.
	/// </summary>
	private AssetList ignore;
	private LangFlag currentLangFlag;

	private int totalQueue;
	private int downloadedQueueIndex;

	/// <summary>
	/// Number of bundle URLs added to the download list; any value above zero sends the player to
	/// the download scene.
	/// </summary>
	private int index;
	
	private void Awake() {
		msgHelp = new MessageRegisterHelper();
		
		msgHelp.register(new Listener("DownloadManager.AddQueueCount", gameObject, "addQueueCount"));
		msgHelp.register(new Listener("DownloadManager.Downloaded", gameObject, "downloaded"));

		ignore = AssetList.Equipment;
		
		// The localized lang_flag text must parse as a LangFlag name, or Enum.Parse throws here.
		currentLangFlag = (LangFlag)Enum.Parse(typeof(LangFlag), Localization.instance.Get("lang_flag"));
	}

	private void Start() {
		downloadProcess();
	}

	private void downloadProcess() {
		assetListDownloadProcess.SetActive(true);
		
		Component[] queues = assetListDownloadProcess.GetComponentsInChildren(typeof(IDownloadQueue));
		
		foreach(IDownloadQueue queue in queues) {
			BaseRequest handle = queue as BaseRequest;
			if (handle != null) {
				handle.runInBackground = true;
			}
			StartCoroutine(queue.StartDownload());
		}
	}

	private void addQueueCount(Message m) {
		int count = int.Parse(m.MessageValue);
		
		totalQueue += count;
	}
	
	private void downloaded() {
		downloadedQueueIndex ++;
		
		// Compares against the total announced so far by AddQueueCount messages.
		if (downloadedQueueIndex >= totalQueue) {
			OnDownloadComplete();
		}
	}

	private void OnDownloadComplete() {
		CalculateDownloadAssetData();
		
		if (index > 0) {
			Application.LoadLevel("sc_download");
		} else {
			MessageManager.Instance.SendToListeners(new Message("DownloadManager.DownloadCompleted", string.Empty));
		}
	}

	private void CalculateDownloadAssetData() {
		AssetBundleList.downloadList = new Dictionary<string, int>();
		
		foreach (KeyValuePair<string, Dictionary<string, DataAssetBundleList.AssetInfo>> bundle in AssetBundleList.bundleList.assets) {
			
			// The bundle key is mapped to the name of the PathName constant holding that value,
			// and that name is parsed as an AssetList member.
			AssetList type = (AssetList)Enum.Parse(typeof(AssetList), GetListName(bundle.Key));
			
			if ((type & ignore) != 0) {
				continue;
			}
			
			foreach (DataAssetBundleList.AssetInfo assetInfo in bundle.Value.Values) {
				string key = bundle.Key;
				var url = string.Format(Constants.AssetBundle.BundlePaths[key], assetInfo.BundleName);
				
				if (IsFilterByLagFlag(url)) {
					Debug.Log("ignore url = " + url);
					continue;
				}
				
				// Caching.MarkAsUsed returns true when this URL and version are already cached, so
				// only uncached bundles are queued and counted.
				if (!Caching.MarkAsUsed(url, assetInfo.VersionNumber)) {
					AssetBundleList.downloadList.Add(url, assetInfo.VersionNumber);
					index ++;
				}
			}
		}
	}

	private string GetListName(string key) {
		// Reads each public static field of PathName and keeps the first whose value equals the
		// key.
		var fieldInfos = fields.Where(field => (string)field.GetValue(null) == key);
		var info = fieldInfos.FirstOrDefault();
		if (null == info) {
			return string.Empty;
		}
		return info.Name;
	}

	/// <summary>
	/// Returns true when the URL contains the name of a language other than the current one; with
	/// ja_JP current, a URL containing en_US or zh_TW is filtered.
	/// </summary>
	private bool IsFilterByLagFlag(string url) {
		if (currentLangFlag != LangFlag.en_US && url.Contains(LangFlag.en_US.ToString())) {
			return true;
		}
		if (currentLangFlag != LangFlag.ja_JP && url.Contains(LangFlag.ja_JP.ToString())) {
			return true;
		}
		if (currentLangFlag != LangFlag.zh_TW && url.Contains(LangFlag.zh_TW.ToString())) {
			return true;
		}
		return false;
	}
}
