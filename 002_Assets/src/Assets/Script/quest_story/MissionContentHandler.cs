/*
 * Represents one story mission row. setupContent fills the labels and element icon from the
 * mission data, prepares a ParamMissionStart with the story, area, stage and mission ids, and adds
 * a bonus icon unless the bonus is NONE. A click stores the mission name in PlayerPrefs, adds the
 * selected party slot and sends the parameters as QuestStory.SelectMission.
 */
using UnityEngine;
using Velnelix.RequestParameter.QuestStory;
using Velnelix.ServerResponse;

public class MissionContentHandler : MessageBehaviour
{
	public UILabel labelMissionName;
	public UILabel labelStaminaCost;
	public UILabel labelBattleRound;
	public UILabel labelMissionDescription;
	public UISprite spriteElementTip;

	bool isLock = false;

	ParamMissionStart paramMissionStart;
	DataQuestStory.Mission dataMission;

	public void setupContent(int currentStoryID, int currentAreaID, int currentStageID, DataQuestStory.Mission dMission, BonusType bonus)
	{
		dataMission = dMission;
		paramMissionStart = new ParamMissionStart ();
		paramMissionStart.story_id = currentStoryID;
		paramMissionStart.area_id = currentAreaID;
		paramMissionStart.stage_id = currentStageID;
		paramMissionStart.mission_id = dMission.mission_id;

		labelMissionName.text = dataMission.name;
		labelStaminaCost.text = dataMission.stamina.ToString();
		labelBattleRound.text = dataMission.battle_count.ToString();
		labelMissionDescription.text = dataMission.description;

		Debug.Log ("Description: " + dataMission.description);

		spriteElementTip.spriteName = "ico_element_" + dMission.extra.represent_element_type;

		setupBonus (bonus);
	}

	void setupBonus(BonusType bonus)
	{
		if (bonus == BonusType.NONE)
			return;
		
		// Places the bonus icon under this row at local position (67,42,0).
		QuestStoryBonus.GetNewBonusGameObject((int)bonus, transform, new Vector3(67, 42, 0));
	}

	void OnClick()
	{
		// isLock drops further clicks for one second, until Unlock runs, so a double tap sends
		// only one SelectMission.
		if (isLock) return;
		isLock = true;
		Invoke ("Unlock", 1.0f);

		PlayerPrefs.SetString("StartedMissionName", dataMission.name);

		// The party slot is read at click time rather than at setup, so it follows the latest
		// party choice.
		paramMissionStart.party_slot = VELNELIX.GAME.PARTY.select_party_slot;

		Messenger.SendToListeners(new ObjectMessage("QuestStory.SelectMission", paramMissionStart));
	}

	void Unlock()
	{
		isLock = false;
	}
}
