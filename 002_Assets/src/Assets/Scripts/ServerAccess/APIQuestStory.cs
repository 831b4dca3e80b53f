/*
 * Downloads quest story data one story id at a time into CommData.Quest.stories. StartDownload
 * counts the stories the player has reached, announces that count to the download manager, and
 * requests ids from 1 upward. It fetches all of them when the stored story version differs from
 * the one in basic info, and otherwise only the ids not yet held. Each request stores its id in
 * storyId, which the success handler reads, so requests must not overlap; StartDownload waits for
 * each one before starting the next.
 */
using Velnelix.ServerResponse;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Velnelix.ServerAccess
{
	public class APIQuestStory : BaseRequest, IDownloadQueue
	{
		private int storyId = 1;

		protected DataBasicInfo basicInfo;

		protected DataStoryAllProcess storyProcess;

		protected int currentProcess = 1;

		public APIQuestStory() {
		}

		public IEnumerator StartDownload() {

			storyProcess = CommData.StoryProcess;
			basicInfo = LocalStorage<DataBasicInfo>.LoadFromJson();

			//現在のストーリー進行段階を数える
			if (storyProcess != null){
				// Without story progress currentProcess stays 1; otherwise it is the number of
				// progress entries, plus one when CheckProcess finds the next story unlocked.
				currentProcess = storyProcess.items.Count;
				if (CheckProcess()) currentProcess++;
			}

			Messenger.SendToListeners(new Message("DownloadManager.AddQueueCount", currentProcess.ToString()), null);
			float storyVersion = PlayerPrefs.GetFloat("APIQuestStory_StoryVersion", 0);

			Debug.Log("storyVersion: " + storyVersion);
			Debug.Log("basicInfo.item.version.story_settings: " + basicInfo.item.version.story_settings);

			if(storyVersion != basicInfo.item.version.story_settings){
				//バージョンが値と異なればすべて更新
				Debug.Log("different version => update all story");
				for(int i = 1; i <= currentProcess; i++){
					yield return StartCoroutine(request(new object[]{i}));
				}
			}else{
				for(int i = 1; i <= currentProcess; i++){
					//まだ読み込んでない章だけ読み込む
					if(!CommData.Quest.stories.ContainsKey(i)){
						yield return StartCoroutine(request(new object[]{i}));
					}else{
						//ダウンロードを飛ばす際は更新しないとClear待ちになってしまいます
						Messenger.SendToListeners(new Message("DownloadManager.Downloaded", string.Empty), null);
					}
				}
			}
			//ログインがあった際のストーリーバージョンを更新
			PlayerPrefs.SetFloat("APIQuestStory_StoryVersion", basicInfo.item.version.story_settings);
		}

		/// <summary>
		/// Finds the settings whose story_id equals the number of progress entries and compares the
		/// last entry with its unlock point. With the unlock at area 3 stage 5, area 3 stage 5 or
		/// area 4 stage 1 gives true and area 3 stage 4 gives false. No matching settings gives
		/// false, and empty progress makes Last throw.
		/// </summary>
		public bool CheckProcess() {
			
			storyProcess = CommData.StoryProcess;
			basicInfo = LocalStorage<DataBasicInfo>.LoadFromJson();

			int process = storyProcess.items.Count;

			DataBasicInfo.StorySettings storySettings = basicInfo.item.story_settings.FirstOrDefault(sel => sel.story_id == process);

			DataStoryAllProcess.StoryProcress sp = storyProcess.items.Last();

			if (storySettings != null && (sp.area_id > storySettings.unlock.area_id || (sp.area_id == storySettings.unlock.area_id && sp.stage_id >= storySettings.unlock.stage_id))) {
				return true;
			}else
				{
				return false;
				}
        }

		protected override IEnumerator sendRequest(params object[] args)
		{
			storyId = int.Parse(args[0].ToString());
			WWWForm param = new WWWForm();
			param.AddField("story_id", storyId);
			initRequest(Velnelix.Settings.URL.getQUEST_STORY(), param, 40f);
			yield return StartCoroutine(wwwRequest());
		}

		protected override void succeedCallBack(ResponseData responseData)
		{
			DataQuestStory questData = Newtonsoft.Json.JsonConvert.DeserializeObject<DataQuestStory>(responseData.json);
			if (CommData.Quest == null)
			{
				CommData.Quest = new DataQuest();
			}
			// Any earlier copy for this id is removed first so that Add does not throw on a
			// duplicate key.
			if (CommData.Quest.stories.ContainsKey(storyId))
			{
				CommData.Quest.stories.Remove(storyId);
			}
			CommData.Quest.stories.Add(storyId, questData);
			CommData.Quest.save(null);
		}
	}
}
