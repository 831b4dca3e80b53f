/*
 * Per-unit card view for the player's party. It handles tapping to queue a skill, long-pressing to
 * see skill info, and the animated reactions for attack, heal, hit, death and revival. A tap sends
 * the unit to the skill queue unless fever mode is on or the tap ends a long press that opened
 * skill info. Holding for displaySkillInfoGap seconds shows skill info through SkillInfoView's
 * messages, and releasing after that hides it. Death greys the card, shows broken glass and stops
 * dragging; ReviveAction undoes these and shows the revive animation for two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Pelsaza.Battle {

public class PlayerUnitView : UnitView {
	public const string MSG_STOP_SKILL_INFO_COROUTINE = "MSG_StopSkillInfoDisplayCoroutine";

	public DragDropItemSwitch dragDropItemSwitch;
	public UIEventListener skillProcEventListener;

	public ElementView elementFrameSpriteLoader;

	public SpriteRenderer brokenGlassRenderer;

	public GameObject comboMatchedEffect;
	public AnimatingNumber damageBonusAnimator;

	public GameObject skillReadyClickable;
	public GameObject skillReady;

	public AnimGroupHandler reviveAnimHandler;

	/// <summary>
	/// Set when a long press opens skill info, so the click that ends that press does not also
	/// queue the skill.
	/// </summary>
	public bool isDisplayedSkillInfo = false;
	private float onPressDownStartTime;
	private bool isSkillReady = false;
	/// <summary>
	/// Seconds a press must last before skill info appears.
	/// </summary>
	private float displaySkillInfoGap = 1.1f;

	private void Awake() {
		MessageManager.Instance.RegisterListener(new Listener(MSG_STOP_SKILL_INFO_COROUTINE, this.gameObject, "StopSkillInfoDisplayCoroutine"));
		if(skillProcEventListener != null) {
			skillProcEventListener.onClick += ProcSkillAction;
			// Skill taps start disabled until the party controller turns them on with
			// EnableSkillProc.
			EnableSkillProc(enable: false);
		}
	}

	private void OnDestroy() {
		MessageManager.Instance.RemoveListener(MSG_STOP_SKILL_INFO_COROUTINE, this.gameObject);
		if(skillProcEventListener != null) {
			skillProcEventListener.onClick -= ProcSkillAction;
		}
	}

	private void ProcSkillAction(GameObject go) {
		// The flag is cleared as it is read, so only the one click after the info display is
		// swallowed.
		if(isDisplayedSkillInfo) {
			isDisplayedSkillInfo = false;
			return;
		}

		if(BattleManager.isFeverMode) {
			return;
		}

		MessageManager.Instance.SendToListeners(new ObjectMessage("MSG_ADD_TO_SKILL_QUEUE", this.unitController), null);

		if(!VELNELIX.GAME.isFinishedTutorial) {
			MessageManager.Instance.SendToListeners(new ObjectMessage("TutorialManager.MSG_RunStep", TutorialManager.TutorialSteps.Turn_4_Step_3), null);
		}
	}

	public override IEnumerator AttackAction() {
		unitController.partyController.actionGenerator.PlayerAttackEffect(this.unitCard, false);
		yield return new WaitForSeconds(0.5f);
	}

	public IEnumerator PVPAttackAction(bool isReverse = false) {		
		unitController.partyController.actionGenerator.PlayerAttackEffect(this.unitCard, isReverse);
		yield return new WaitForSeconds(0.2f);
	}

	public override IEnumerator SkillCutSceneAction() {
		unitController.partyController.skillCutSceneController.SetCasterSprite(unitSprite.sprite);
		yield return StartCoroutine(unitController.partyController.skillCutSceneController.StartCutScene(this));
	}

	public override IEnumerator HealedAction(string skillCode, int healPoint) {
		AudioCenter.player.PlaySE("bt_heal");
		// Two incoming codes are replaced, so GenerateEffect is called with the other code for
		// those cases.
		if(skillCode == "MP_HH")
			skillCode = "MS_HH";
		if(skillCode == "MP_CL")
			skillCode = "MS_CL";
			
		// Effects are placed on the slot object two levels above the card.
		GameObject slot = unitCard.transform.parent.parent.gameObject;
		unitController.partyController.actionGenerator.GenerateEffect(slot, skillCode, "effect_on_player");
		yield return new WaitForSeconds(0.3f);
		unitController.partyController.actionGenerator.HealText(slot, healPoint, "effect_on_player", new Vector3(0f, 150f, 0f));
		yield return new WaitForSeconds(0.1f);
	}

	public override IEnumerator DeadAction() {
		SetReadyForSkillProc(false);

		AudioCenter.player.PlaySE("bt_dead");
		ResetFrameRotateTweener();

		UITweener[] tweeners = transform.GetComponentsInChildren<UITweener>();
		foreach(UITweener tweener in tweeners) {
			// Snaps each tween to its start and disables it, so no animation keeps running on a
			// dead card.
			tweener.Sample(0, true);
			tweener.enabled = false;
		}

		if(dragDropItemSwitch != null) {
			dragDropItemSwitch.dragEnable = false;
			// Drag is blocked at both the switch and its container until ReviveAction turns them
			// back on.
			dragDropItemSwitch.GetComponent<DragDropContainer>().enabled = false;
		}

		brokenGlassRenderer.enabled = true;
		SetUnitViewColor(new Color(0.5f, 0.5f, 0.5f));
		
		statusView.ClearStatusIcon();

		yield break;
	}

	public override void StatusEffectedAction (string effectCode)
	{
		GameObject slot = unitCard.transform.parent.parent.gameObject;
		unitController.partyController.actionGenerator.GenerateEffect(slot, effectCode, "effect_on_player");
	}
	
	public override IEnumerator HealthBarAction(int hp, int hpMax) {		
		unitController.partyController.actionGenerator.HealthPointSliderBar(this.healthBarHandler.gameObject, hp, hpMax, false);

		yield return new WaitForSeconds(0.2f);

		if(!VELNELIX.GAME.isFinishedTutorial) {
			MessageManager.Instance.SendToListeners(new ObjectMessage("TutorialManager.MSG_RunStep", TutorialManager.TutorialSteps.Turn_1_Step_6), null);
		}
	}

	// 対戦で攻撃を受けた時の動き
	public IEnumerator SetDamageAction(PlayerUnitView attacker) {
		AudioCenter.player.PlaySE("bt_hit");
		unitController.partyController.actionGenerator.PunchedEffect(this.unitCard, this.unitSprite, new Vector3(1f, 1f, 1f));
		yield return new WaitForSeconds(0.2f);
	}

	public void ProxyReviveAction() {
		StartCoroutine(ReviveAction());
	}
	
	public IEnumerator ReviveAction() {
		reviveAnimHandler.gameObject.SetActive(true);
		reviveAnimHandler.replay = true;
		dragDropItemSwitch.dragEnable = true;
		dragDropItemSwitch.GetComponent<DragDropContainer>().enabled = true;
		brokenGlassRenderer.enabled = false;
		SetUnitViewColor(new Color(1f, 1f, 1f));

		yield return new WaitForSeconds(2f);
		reviveAnimHandler.gameObject.SetActive(false);
	}

	private void ResetFrameRotateTweener() {
		TweenRotation tweenRotation = elementFrameSpriteLoader.transform.GetComponent<TweenRotation>();
		tweenRotation.from = new Vector3(0f, 0f, 0f);
		// Resets the frame flip to the 0 to 180 range used by RotateToElement.
		tweenRotation.to = new Vector3(0f, 180f, 0f);
	}
	
	public void SetUnitViewColor(Color color) {
		// Adds a TweenColor the first time one is needed. Cards fade over 0.1 seconds to grey
		// (0.5) on death and back to white on revive.
		TweenColor tweenColor = gameObject.GetComponent<TweenColor>();
		if(tweenColor == null)
			tweenColor = gameObject.AddComponent<TweenColor>();
		tweenColor.to = color;
		tweenColor.duration = 0.1f;
		tweenColor.PlayForward();
	}

	public void EnableSkillProc(bool enable) {
		skillProcEventListener.gameObject.collider.enabled = enable;
	}

	/// <summary>
	/// True exactly when the clickable skill-ready object is active.
	/// </summary>
	public bool IsSkillProcAble() {
		bool skillReadyClickValue = true;
		return (skillReadyClickable.activeSelf == skillReadyClickValue);
	}
	
	public override void SetReadyForSkillProc(bool isReady) {
		// The sound plays only on a change from not ready to ready, so repeated true calls stay
		// silent.
		if(!isSkillReady && isReady)
			AudioCenter.player.PlaySE("bt_preskill");

		isSkillReady = isReady;
		SkillReadyCheck();
	}

	public void SkillReadyCheck() {
		skillReadyClickable.SetActive(isSkillReady);
		skillReady.SetActive(isSkillReady);
	}

	public void PlayDamageBonusAnimation() {
		PlayerUnitController playerUnitController = unitController as PlayerUnitController;
		// attackNumbers is filled by CalculateUnitsDamageBonus; an empty array means there is
		// nothing to animate.
		if(playerUnitController.attackNumbers.Length > 0) {
			StartCoroutine(damageBonusAnimator.SetAnimatingNumbers(playerUnitController.attackNumbers));
		}
	}

	private void StopSkillInfoDisplayCoroutine(Message m) {
		StopCoroutine("DisplaySkillInfo");
	}

	// skill info display method
	private void OnPress(bool isPressed) {
		if(BattleManager.isFeverMode) {
			return;
		}

		if(isPressed) {
			onPressDownStartTime = Time.time;
			StartCoroutine("DisplaySkillInfo", new object[] {true, displaySkillInfoGap});
		} else {
			StopCoroutine("DisplaySkillInfo");
			if(Time.time - onPressDownStartTime >= displaySkillInfoGap)
				StartCoroutine(DisplaySkillInfo(new object[] {false, 0f}));
		}
	}

	private IEnumerator DisplaySkillInfo(object[] objs) {
		bool enable = (bool)objs[0];
		float timeout = (float)objs[1];
		yield return new WaitForSeconds(timeout);
		if(enable)
			isDisplayedSkillInfo = true;

		SkillInfoData skillInfo = new SkillInfoData();
		skillInfo.name = unitController.battleUnit.skillName;
		skillInfo.level = unitController.battleUnit.skillLevel;
		skillInfo.description = unitController.battleUnit.skillDescription;

		// Clamped at zero; for example, skillTurn 3 with turn 5 shows "0".
		int remainTurn = unitController.battleUnit.skillTurn - unitController.turn;

		Debug.Log("unitController.battleUnit.skillTurn: " + unitController.battleUnit.skillTurn);
		Debug.Log("unitController.turn: " + unitController.turn);

		if(remainTurn < 0)
			remainTurn = 0;

		skillInfo.remainTurnover = remainTurn.ToString();

		// The labels are updated before the display message is sent, so the panel opens with the
		// current text.
		MessageManager.Instance.SendToListeners(new ObjectMessage("MSG_UpdateSkillInfo", skillInfo), null);
		MessageManager.Instance.SendToListeners(new Message("MSG_DisplaySkillInfo", enable.ToString()), null);
	}
}

}
