/*
 * Fills one event-mission row with its name, stamina cost, description and element icon. It keeps
 * the mission id so that a click on the row sends it as QuestStory.SelectMission.
 */
using UnityEngine;
using SimpleJSON;

public class EventMissionContentHandler : MonoBehaviour
{
	public UILabel labelMissionName;
	public UILabel labelStaminaCost;
	public UILabel labelMissionDescription;
	public UISprite spriteElementTip;

	string missionId;

	public void setupContent(string missionName, string stamina, string description, string missionId, int elementType)
	{
		labelMissionName.text = missionName;
		labelStaminaCost.text = stamina;
		labelMissionDescription.text = description;
		// The icon name is built from the element number; for example, type 3 gives ico_element_3.
		spriteElementTip.spriteName = "ico_element_" + elementType;

		this.missionId = missionId;
	}

	void OnClick()
	{
		MessageManager.Instance.SendToListeners (new Message ("QuestStory.SelectMission", missionId));
	}
}
