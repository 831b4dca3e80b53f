/*
 * Builds the story mission list panel when QuestStory.GenerateMissionList carries a
 * DataQuestStory.Stage. It refuses if the unit box is full. Otherwise it records the stage's ids,
 * looks up a running bonus and rebuilds the rows from the missions, sorted by descending id. The
 * story progress loaded on awake decides which missions appear and whether each is marked cleared
 * or new. The grid is then repositioned and scrolled to defautStartPosition, and the tween end is
 * forwarded as MissionListTweenFinished.
 */
using UnityEngine;
using Velnelix.ServerResponse;
using System.Collections.Generic;

/// <summary>
/// 將 quest_story_mission_list.prefab 內的 script 拆開
/// </summary>
public class MissionListHandler : MessageBehaviour
{
	public GameObject missionPrefab;

	public Transform rootOfList;

	public UIGrid gridController;

	public SpringPanel springPanel;

	public Vector3 defautStartPosition;

	int currentStoryID, currentAreaID, currentStageID;
	bool isHaveBonus = false;

	DataQuestBonus dataBonus;
	DataQuestBonus.Rows currentBonus;
	DataStoryAllProcess dataStoryAllProcress;

	protected override void OnAwake()
	{
		Messenger.RegisterListener(new Listener("QuestStory.GenerateMissionList", gameObject, "generateMissionList"));

		// Loaded only once here; generateList reads this same copy on every rebuild.
		dataStoryAllProcress = LocalStorage<DataStoryAllProcess>.LoadFromJson();
		var tween = GetComponent<TweenPosition>();
		EventDelegate tweenEvent = new EventDelegate(this, "moveTweenFinished");
		tween.onFinished.Add(tweenEvent);
	}
	void moveTweenFinished()
	{
		Messenger.SendToListeners(new Message("QuestStory.MissionListTweenFinished", string.Empty));
	}

	void OnDestroy()
	{
		Messenger.RemoveListener("QuestStory.GenerateMissionList", gameObject);
	}

	void generateMissionList(ObjectMessage objMsg)
	{
		if (CommData.MemberMe.item.isUnitCapacityFull) {
			new MissionStamina().expandUnitCapacity();
			return;
		}

		Messenger.SendToListeners(new Message("QuestStory.UpdateMissionDisplayState", "true"));
		var stageData = (DataQuestStory.Stage)objMsg.obj;

		currentStoryID = stageData.story_id;
		currentAreaID = stageData.area_id;
		currentStageID = stageData.stage_id;
		checkBonus();

		generateList(stageData.missions);

		Messenger.SendToListeners(new Message("QuestStory.DisplayMissionList", "true"));
	}

	void checkBonus()
	{
		currentBonus = QuestStoryBonus.GetBonus(currentStoryID, currentAreaID, currentStageID);
		
		isHaveBonus = (currentBonus != null);
	}

	void generateList(List<DataQuestStory.Mission> missions)
	{
		// The count is taken before the loop, and child 0 is unparented each time because Destroy
		// is deferred and the child would otherwise stay at index 0.
		for (int i = 0, count = rootOfList.childCount; i < count; ++i)
		{
			Transform child = rootOfList.GetChild(0);
			child.parent = null;
			Destroy(child.gameObject);
		}

		// items[si] holds progress for story currentStoryID; for example, story 3 reads items[2].
		int si = currentStoryID - 1;

		// Compares the second mission's id with the first's, so missions run from highest id to
		// lowest.
		missions.Sort(delegate(DataQuestStory.Mission firstPair, DataQuestStory.Mission nextPair) {
			return nextPair.mission_id.CompareTo(firstPair.mission_id);
		});

		DataStoryAllProcess.StoryProcress storedProcess = dataStoryAllProcress.items[si];

		int seq = 0;
		foreach (DataQuestStory.Mission content in missions)
		{
			// On the stage the player is currently at, missions beyond current_mission_id are
			// hidden. For example, at mission 5, missions 6 and up are skipped.
			if (storedProcess.area_id == currentAreaID && storedProcess.stage_id == currentStageID
			    && storedProcess.current_mission_id < content.mission_id)
				continue;
			GameObject listContent = Instantiate(missionPrefab) as GameObject;
			listContent.transform.parent = rootOfList;
			listContent.transform.localScale = Vector3.one;
			listContent.transform.position = Vector3.zero;
			listContent.name = seq.ToString();
			seq ++;

			// A mission counts as cleared when the story is cleared, when the progress area or
			// stage id is greater, or when the mission id is below current_mission_id. Otherwise
			// it may get the New mark.
			if (storedProcess.on_story_clear == 1 ||
			    storedProcess.area_id > currentAreaID ||
			    storedProcess.stage_id > currentStageID ||
			    storedProcess.current_mission_id > content.mission_id)
			{
				UISprite sp = listContent.transform.Find("Sprite_Clear").GetComponent<UISprite>();
				sp.enabled = true;
			}
			else
			{
				bool isNewMission = QuestStoryProcess.IsNewMission(currentStoryID, currentAreaID, currentStageID, content.mission_id);
				
				UISprite spt = listContent.transform.Find("Sprite_New").GetComponent<UISprite>();
				spt.enabled = isNewMission;
			}
			BonusType bonus = BonusType.NONE;
			if (isHaveBonus)
			{
				// Converts the bonus type into BonusType through its string form.
				bonus = (BonusType)(int)System.Enum.Parse(typeof(BonusType), currentBonus.quest_stage_bonus_type.ToString());
			}

			MissionContentHandler script = listContent.GetComponent<MissionContentHandler>();
			script.setupContent(currentStoryID, currentAreaID, currentStageID, content, bonus);
		}
		// sorted makes the grid order children by name, which is the seq number given above.
		gridController.sorted = true;
		gridController.Reposition();

		// Enabling the spring panel moves the list toward defautStartPosition.
		springPanel.target = defautStartPosition;
		springPanel.enabled = true;
	}
}
