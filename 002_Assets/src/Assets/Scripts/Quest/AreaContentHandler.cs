/*
 * Fills one quest area panel. It sets the area title and shows one button per stage up to the
 * player's saved progress. Each button is marked as cleared or new. When the
 * QuestStory.UpdateBonus message arrives, it adds bonus icons to the shown buttons. Progress comes
 * from local JSON loaded in Awake, so setupContent must run after Awake.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Velnelix.ServerResponse;

public class AreaContentHandler : MonoBehaviour
{
	public UILabel areaTitle = null;
	private Transform mTrans;
	private int storyID = 0;
	private int areaID  = 0;
	private List<GameObject> stageGameObjects;
	private DataStoryAllProcess dataStoryAllProcress;
	private List<Action> bonusDelegateList;

	private void Awake()
	{
		mTrans = transform;
		// Every child of Stages starts hidden, and setupStageButton reactivates them in order. If
		// Stages is missing, the lists stay null and no listener is registered.
		Transform stages = mTrans.Find("Stages");
		if (stages == null) {
			Debug.LogWarning("Can not find Stages Transform");
			return;
		}
		stageGameObjects = new List<GameObject>();
		foreach (Transform t in stages)
		{
			stageGameObjects.Add(t.gameObject);
			t.gameObject.SetActive (false);
		} 
		dataStoryAllProcress = LocalStorage<DataStoryAllProcess>.LoadFromJson();
		bonusDelegateList = new List<Action>();

		MessageManager.Instance.RegisterListener(new Listener("QuestStory.UpdateBonus", gameObject, "OnUpdateBonus"));
	}

	private void OnDestroy()
	{
		bonusDelegateList.Clear();
	}
	
	private void OnUpdateBonus ()
	{
		foreach(Action item in bonusDelegateList) {
			item();
		}
	}

	public void setupContent(int sID,DataQuestStory.Area dataArea)
	{
		if (areaTitle != null) {
			areaTitle.text = dataArea.name;
		}

		storyID = sID;
		areaID = dataArea.area_id;
		setupStageButton (dataArea.stages);
	}
	
	private void setupStageButton(List<DataQuestStory.Stage> stages)
	{
		int stageIdx = 1;
		int goIdx = 0;
		// Story IDs start at 1, so story 1 reads items[0].
		int aid = storyID-1;
		DataStoryAllProcess.StoryProcress prsAll = dataStoryAllProcress.items[aid];

		foreach (var stage in stages) {
			// Buttons are found by position with two digits, e.g. the third stage looks for
			// Button_Stage_03. The index advances before the null check, so a missing button still
			// uses up its slot.
			Transform stageTrans = mTrans.Find ("Stages/Button_Stage_" + stageIdx.ToString("D2"));
			stageIdx++;
			
			if (stageTrans == null) {
				Debug.LogWarning("In area id \"" + areaID + "\", missing stage button: stage_id=" + stage.stage_id);
				continue;
			}
			
			// In the area the player has reached, stages past the saved stage stay hidden; with
			// saved stage 3, stages 4 and 5 are skipped.
			if (prsAll.area_id == areaID && prsAll.stage_id < stage.stage_id) {
				stageTrans.gameObject.SetActive(false); 
				continue;
			}

			stageTrans.gameObject.SetActive(true);

			//for multilanguage
			UILabel _label = stageTrans.Find("Stage_Name").GetComponent<UILabel>();
			_label.gameObject.AddComponent<UILocalize> ();
			_label.transform.localScale = new Vector3(0.7f, 0.7f, 1);

			_label.text = stage.name;

			ButtonStageHandler _buttonStage = stageTrans.GetComponent<ButtonStageHandler>();
			stage.story_id = storyID;
			stage.area_id  = areaID;
			_buttonStage.setupButtonStage(stage);

			// A stage counts as cleared when the whole story is cleared, the saved area is later,
			// or the saved stage is later. With saved stage 3 in this area, stages 1 and 2 show
			// CLEAR and stage 3 goes to the NEW check.
			if (prsAll.on_story_clear == 1 || prsAll.area_id > areaID || prsAll.stage_id > stage.stage_id) {
				// CLEAR表示
				UISprite spriteClear = stageTrans.Find("Text_CLEAR!").GetComponent<UISprite>();
				spriteClear.enabled = true;
			} else {
				int missionid = prsAll.current_mission_id;
				bool isNewMission = QuestStoryProcess.IsNewMission(storyID,areaID,stage.stage_id,missionid);
					
				// NEW表示
				UISprite spriteNewMark = stageTrans.Find("Text_NEW").GetComponent<UISprite>();
				spriteNewMark.enabled = isNewMission;
			}

			// stageIdx has already advanced, so idx is this stage's 1-based position. Copying it
			// to a local keeps the closure from seeing later increments.
			int idx = stageIdx - 1;
			this.bonusDelegateList.Add(() => this.AddBonus(idx, stageTrans));
			
			// goIdx counts shown stages only, so the nth shown stage activates the nth child of
			// Stages.
			stageGameObjects[goIdx].SetActive(true);
			
			goIdx++;
		}
	}

	/// <summary>
	/// Looks up the bonus by story, area and stage position and places its icon at a fixed offset
	/// on the button; nothing is added when there is no bonus.
	/// </summary>
	private void AddBonus (int stageid, Transform parent)
	{
		DataQuestBonus.Rows bonus = QuestStoryBonus.GetBonus (this.storyID, this.areaID, stageid);

		if (bonus != null) {
			QuestStoryBonus.GetNewBonusGameObject (bonus.quest_stage_bonus_type, parent, new Vector3 (40f, 37f, 0f));
		}
	}

}
