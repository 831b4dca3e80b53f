/*
 * Shows skill details in a panel in response to two broadcasts. MSG_UpdateSkillInfo fills the
 * labels from a SkillInfoData, and MSG_DisplaySkillInfo shows or hides the panel. In the
 * ReadyForBattleStart state, the fight button is set to the opposite of the panel's visibility.
 * Display requests are ignored in fever mode.
 */
using UnityEngine;

namespace Pelsaza.Battle {

public class SkillInfoData {
	public string name = null;
	public string level = null;
	public string description = null;
	public string remainTurnover = null;
}

public class SkillInfoView : MonoBehaviour {
	public const string MSG_DISPLAY_SKILLINFO	= "MSG_DisplaySkillInfo";
	public const string MSG_UPDATE_SKILLINFO	= "MSG_UpdateSkillInfo";

	public GameObject SkillPanel;
	public UILabel skillName;
	public UILabel skillLevel;
	public UILabel skillTurn;
	public UILabel skillDescription;

	private void Awake() {
		MessageManager.Instance.RegisterListener(new Listener(MSG_DISPLAY_SKILLINFO, this.gameObject, "DisplaySkillInfo"));
		MessageManager.Instance.RegisterListener(new Listener(MSG_UPDATE_SKILLINFO, this.gameObject, "UpdateSkillInfo"));
	}

	private void OnDestroy() {
		MessageManager.Instance.RemoveListener(MSG_DISPLAY_SKILLINFO, this.gameObject);
		MessageManager.Instance.RemoveListener(MSG_UPDATE_SKILLINFO, this.gameObject);
	}

	private void DisplaySkillInfo(Message m) {
		if(BattleManager.isFeverMode) {
			return;
		}

		// The value comes from bool.ToString, and bool.Parse accepts "True" and "False" in any
		// letter case.
		bool enable = bool.Parse(m.MessageValue);
		if(BattleManager.StateCheck(BattleManager.BattleState.ReadyForBattleStart))
			MessageManager.Instance.SendToListeners(new Message("MSG_DisplayFightButton", (!enable).ToString()), null);
		SkillPanel.SetActive(enable);
	}

	private void UpdateSkillInfo(ObjectMessage objMsg) {
		// The "as" cast gives null for any other payload type.
		SkillInfoData skillInfo = objMsg.obj as SkillInfoData;
		skillName.text = skillInfo.name;
		skillLevel.text = "LV. " + skillInfo.level;
		skillTurn.text = skillInfo.remainTurnover;
		skillDescription.text = skillInfo.description;
	}
}

}
