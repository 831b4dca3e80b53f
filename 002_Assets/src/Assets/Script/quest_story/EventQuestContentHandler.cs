/*
 * Acts as one event-quest banner button. setupEventQuest stores the stage item and starts loading
 * its background image, and a click sends the item's event_quest_id as QuestStory.SelectStage.
 */
using UnityEngine;

public class EventQuestContentHandler : MonoBehaviour
{
	Velnelix.ServerResponse.DataEventQuestStages.Item stageData;

	public void setupEventQuest(Velnelix.ServerResponse.DataEventQuestStages.Item stageInfo)
	{
		stageData = stageInfo;
		StartCoroutine(GetComponent<EventQuestStageBackgroundHandler>().setStageImg(stageData.stage_id));
	}

	void OnClick()
	{
		MessageManager.Instance.SendToListeners (new Message ("QuestStory.SelectStage", stageData.event_quest_id));
	}
}
