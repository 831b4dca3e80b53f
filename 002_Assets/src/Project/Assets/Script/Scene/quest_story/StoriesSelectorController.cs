using System;
using UnityEngine;

/// <summary>
/// 故事(ストーリー)の選択
/// </summary>
public class StoriesSelectorController : MessageBehaviour
{
	/// <summary>
	/// 故事が選ばれた時（故事ID）
	/// </summary>
	public Action<int> OnSelectedStory;

	private void Start ()
	{
		// 進行中の故事を選択する
		SelectStory (Math.Max (1, CommData.StoryProcess.items.Count));
	}

	/// <summary>
	/// 故事を選択する.
	/// </summary>
	/// <param name="storyId">故事ID.</param>
	public void SelectStory (int storyId)
	{
		if (OnSelectedStory != null)
		{
			OnSelectedStory (storyId);
		}
		Messenger.SendToListeners (new Message ("QuestStory.DisplayStories", false.ToString ()));
	}
}
