/*
 * Runs the player's side of a battle. It holds the party's unit data and can add a supporter unit.
 * It turns drag and skill input on or off for each unit view, revives the party for one diamond,
 * and plays the combo bonus sequence. Awake subscribes to focus-target and diamond-shop-closed
 * messages through MessageManager. On defeat, DisplayContinueMessageBox, RevivePartyUnits and
 * DisplayGiveUpMessageBox lead into each other until the player revives or gives up. Nothing here
 * adds to damageBonus or healBonus: CalculateUnitsDamageBonus reads them and ResetComboBonus
 * replaces them with empty lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Velnelix.ServerResponse;

namespace Pelsaza.Battle {

public class PlayerPartyController : PartyController {
	/// <summary>
	/// Serves as both the message name and the handler method name, so MessageManager calls
	/// SetFocusTarget by name when this message arrives.
	/// </summary>
	public const string MSG_SET_FOCUS_TARGET = "SetFocusTarget";

	public BattleSystemUIController systemController;
	public ComboCountingView comboCountingView;

	/// <summary>
	/// One multiplier per combo step, where zero means that step gave no bonus. A value of 0.5 is
	/// shown as "+  50%" and gives an attack number of floor(attack * 0.5).
	/// </summary>
	[HideInInspector]
	public List<float> damageBonus;
	[HideInInspector]
	public List<float> healBonus;
	
	private void Awake() {
		// The second listener reopens the continue box after the diamond shop is closed, so the
		// revive-or-give-up choice comes back.
		MessageManager.Instance.RegisterListener(new Listener(MSG_SET_FOCUS_TARGET, this.gameObject, MSG_SET_FOCUS_TARGET));
		MessageManager.Instance.RegisterListener(new Listener("ViewDiamondItemList.Closed", this.gameObject, "ReDisplayContinueMessageBox"));
	}

	private void OnDestroy() {
		MessageManager.Instance.RemoveListener(MSG_SET_FOCUS_TARGET, this.gameObject);
	}

	private void Start() {
		// Drag and drop starts off for every unit view until later code enables it.
		StartCoroutine(SetComboDragDropEnable(false));
	}
	
	private void SetFocusTarget(ObjectMessage objMessage) {
		// The "as" cast leaves focusTarget null when the message carries something other than a
		// UnitController.
		focusTarget = objMessage.obj as UnitController;
	}

	#region Setup Bottom Menu Party Data
	public void InitPartyUnits(List<DataUnitBase> uData) {
		// Keeps the caller's list reference, not a copy, so AddSupporter appends to that same
		// list.
		unitsData = uData;
		partyView.partyController = this;
	}

	// supporter add
	public void AddSupporter(DataMissionStart dataMissionData)
	{
		DataUnitBase supporter = null;

		supporter = dataMissionData.item.supporter_unit;
		if (supporter == null)
		{
			Debug.LogWarning("supporter is null");
		}
		else
		{
			SetupMenuPartyInfo(supporter);
		}

		// The supporter is appended even after the null warning, so unitsData grows by one entry
		// either way.
		unitsData.Add(supporter);
		// Removes the saved supporter list from PlayerPrefs under the LocalStorage key.
		PlayerPrefs.DeleteKey(LocalStorage<DataSupporters>.StorageKey);
	}

	// supporter add 시 menu party에 설정
	private void SetupMenuPartyInfo(DataUnitBase supporter)
	{
		// Copies the unit's identity and leader skill into a Supporter record. It then broadcasts
		// a party-setup switch with "true", followed by the record, to the menu listeners.
		DataSupporters.Supporter supporterData = new DataSupporters.Supporter();
		supporterData.unit_id = supporter.unit_id;
		supporterData.unit_level = supporter.unit_level;
		supporterData.leader_skill_name = supporter.leader_skill_name;
		supporterData.leader_skill_description = supporter.leader_skill_description;
		supporterData.member_id = supporter.member_id;

		MessageManager.Instance.SendToListeners(new Message("QuestStory.SetupParty", "true"), null);
		MessageManager.Instance.SendToListeners(new ObjectMessage("QuestStory.UpdateSelectedSupporter", supporterData), null);
	}
	#endregion Setup Bottom Menu Party Data

	#region Battle Utility
	/// <summary>
	/// For each unit view, drag is forced off when the view has no controller or its unit has
	/// isImpedeDrag set. A card still being dragged is released first, with a 0.35 second wait so
	/// the drop can finish before its collider is turned off. dragEnable is changed only when
	/// includingDrag is true.
	/// </summary>
	public IEnumerator SetComboDragDropEnable(bool enable, bool includingDrag = false) {
		foreach(UnitView unitView in partyView.unitViews) {
			bool turnDragEnable = enable;
			// The null check on the controller comes first, so battleUnit is never read for an
			// empty slot.
			if(unitView.unitController == null || (unitView.unitController != null && unitView.unitController.battleUnit.isImpedeDrag)) {
				turnDragEnable = false;
			}

			PlayerUnitView playerUnitView = unitView as PlayerUnitView;
			if(!turnDragEnable && playerUnitView.dragDropItemSwitch.mIsDragging) {
				playerUnitView.dragDropItemSwitch.OnPressedUp();
				yield return new WaitForSeconds(0.35f);
			}
			SetUnitViewDraggable(playerUnitView, turnDragEnable);
			if(includingDrag)
				playerUnitView.dragDropItemSwitch.dragEnable = turnDragEnable;
		}
	}
	
	public void SetUnitViewDraggable(PlayerUnitView playerUnitView, bool enable) {
		// With the collider off the view gets no touch input, and with the switch component off it
		// stops handling drags.
		playerUnitView.gameObject.collider.enabled = enable;
		playerUnitView.dragDropItemSwitch.enabled = enable;
	}
	
	public void EnablePartyUnitsSkillProc(bool enable) {
		foreach(UnitView unitView in partyView.unitViews) {
			PlayerUnitView playerUnitView = unitView as PlayerUnitView;
			playerUnitView.EnableSkillProc(enable);
			// Re-shows the skill-ready indicators from the view's stored ready flag after the
			// click collider changes.
			playerUnitView.SkillReadyCheck();
		}
	}

	public override int GetAttackTargetsCount(Dictionary<string, string> targetsCountSelectionRule = null) {
		// The player side always hits exactly one target, whatever selection rule is passed.
		return 1;
	}
	#endregion Battle Utility

	#region Battle Sequence Control
	/// <summary>
	/// With at least one diamond, it starts DisplayMissionFail(false), counts the use, and revives
	/// every dead unit at full HP. It then asks BattleManager to move to TurnEnd and subtracts one
	/// diamond from the local member data. Without diamonds, confirming opens the diamond shop, and
	/// closing the shop brings back the continue box through the listener set in Awake. Cancelling
	/// leads to the give-up box.
	/// </summary>
	public void RevivePartyUnits() {
		if(CommData.MemberMe.item.diamond > 0) {
			StartCoroutine(systemController.DisplayMissionFail(false));

			BattleManager.diamondUsedCount++;
			RevivePartyDeadUnits(isFullHP: true);
			MessageManager.Instance.SendToListeners(new ObjectMessage("BattleManager.ChangeState", BattleManager.BattleState.TurnEnd ), null);
			CommData.MemberMe.item.diamond -= 1;
		} else {
			new MessageBox.Confirm {
				titleLabel = Localization.instance.Get("msg_not_enough_Diamond_Title"),
				contentLabel = Localization.instance.Get("msg_not_enough_Diamond_Content"),
				confirmButtonLabel = Localization.instance.Get("Sc_summon_list_btn_notenough"),
				cancelButtonLabel = Localization.instance.Get("common_no"),
				OnConfirmButtonClicked = delegate() {
					ViewDiamondItemList.ShowDiamondShow(false);
				},
				OnCancelButtonTweenFinished = DisplayGiveUpMessageBox
			}.Display();
		}
	}

	/// <summary>
	/// Only units that have a battleUnit and are dead are touched. Each one gets maxHp or aliveHP,
	/// its revive animation, a refreshed HP bar and status icons, and its skill-ready state back.
	/// Dragging is re-enabled for the whole party at the end.
	/// </summary>
	public void RevivePartyDeadUnits(bool isFullHP = true, int aliveHP = 1) {
		foreach(UnitController unitController in unitControllers) {
			if(unitController.battleUnit == null || !unitController.battleUnit.isDead)
				continue;
			
			if(isFullHP)
				unitController.battleUnit.hp = unitController.battleUnit.maxHp;
			else
				unitController.battleUnit.hp = aliveHP;
			unitController.battleUnit.isDead = false;

			PlayerUnitView playerUnitView = unitController.unitView as PlayerUnitView;
			StartCoroutine(playerUnitView.ReviveAction());

			// The float cast keeps the ratio fractional; for example, 1 HP of 400 gives 0.0025,
			// where integer division would give 0.
			playerUnitView.healthBarHandler.GetComponent<SliderHandler>().ResetSlider((float)unitController.battleUnit.hp / unitController.battleUnit.maxHp);
			playerUnitView.statusView.DisplayStatusIcons();

			if(unitController.IsSkillReady)
				unitController.unitView.SetReadyForSkillProc(true);
		}
		StartCoroutine(SetComboDragDropEnable(enable: true));
	}

	/// <summary>
	/// Living units go back to the neutral attack multiplier of 1; dead units keep their old value.
	/// </summary>
	public void ResetComboBonus() {
		damageBonus = new List<float>();
		healBonus = new List<float>();
		foreach(UnitController unitController in unitControllers) {
			if(unitController.battleUnit == null || unitController.battleUnit.isDead)
				continue;

			unitController.battleUnit.attackDamageBonus = 1f;
		}
	}
	#endregion Battle Sequence Control

	#region Message Boxes
	/// <summary>
	/// Gives the Message-taking signature that the listener registered in Awake calls.
	/// </summary>
	private void ReDisplayContinueMessageBox(Message m) {
		DisplayContinueMessageBox();
	}
	
	/// <summary>
	/// Confirming revives through RevivePartyUnits. Cancelling opens the give-up box, whose own
	/// cancel comes back here.
	/// </summary>
	public void DisplayContinueMessageBox() {
		new MessageBox.Confirm {
			titleLabel = Localization.instance.Get("Sc_battle_quest_continue_lbl_title"),
			contentLabel = Localization.instance.Get("Sc_battle_quest_continue_lbl_description"),
			confirmButtonLabel = Localization.instance.Get("Sc_battle_quest_btn_confirm"),
			cancelButtonLabel = Localization.instance.Get("Sc_battle_quest_btn_cancel"),
			OnConfirmButtonTweenFinished = RevivePartyUnits,
			OnCancelButtonTweenFinished = DisplayGiveUpMessageBox
		}.Display();
	}

	private void DisplayGiveUpMessageBox() {
		new MessageBox.Confirm {
			titleLabel = Localization.instance.Get("sc_battle_reward_warning_title"),
			contentLabel = Localization.instance.Get("Sc_battle_quest_msg_giveup_pre"),
			confirmButtonLabel = Localization.instance.Get("Sc_battle_quest_title_giveup"),
			cancelButtonLabel = Localization.instance.Get("Sc_battle_quest_continue_lbl_title"),
			OnConfirmButtonClicked = delegate() {
				// Giving up is the only way out of the continue/give-up loop apart from reviving.
				StartCoroutine(this.systemController.MissionGiveUp());
			},
			OnCancelButtonTweenFinished = DisplayContinueMessageBox
		}.Display();
	}
	#endregion Message Boxes

	/// <summary>
	/// Returns at once when no combo step was recorded. Each living unit gets one attack number per
	/// step. For damageBonus [0.5, 0, 1.0] and attack 200, attackNumbers becomes [100, 0, 200] and
	/// attackDamageBonus ends at 1.0, the last positive bonus. The counter then ticks once per step
	/// at 0.6 seconds each, after which heal bonuses and effects are applied.
	/// </summary>
	public IEnumerator CalculateUnitsDamageBonus() {
		if(damageBonus.Count == 0)
			yield break;
		
		comboCountingView.GetComponent<UITweener>().PlayForward();
		comboCountingView.gameObject.SetActive(true);

		foreach(UnitController unitController in unitControllers) {
			if(unitController.battleUnit == null || unitController.battleUnit.isDead)
				continue;

			unitController.attackNumbers = new int[damageBonus.Count];
			unitController.battleUnit.attackDamageBonus = 1f;

			PlayerUnitView playerUnitView = unitController.unitView as PlayerUnitView;
			for(int i = 0; i < damageBonus.Count; i++) {
				float bonus = damageBonus[i];
				if(bonus > 0) {
					unitController.attackNumbers[i] = Mathf.FloorToInt(unitController.battleUnit.attack * bonus);
					unitController.battleUnit.attackDamageBonus = bonus;
					// Runs once for each positive step, so a unit can start several number
					// animations in one pass.
					playerUnitView.PlayDamageBonusAnimation();
				}
			}
		}

		// Labels are cleared once, then overwritten only on steps with a positive bonus, so the
		// last positive value stays shown through zero steps.
		comboCountingView.labelDamageBonus.text = string.Empty;
		comboCountingView.labelHealBonus.text = string.Empty;
		for(int i = 0; i < damageBonus.Count; i++) {
			AudioCenter.player.PlaySE("bt_preskill");
			comboCountingView.SetCountingNumber(i + 1);
			if(damageBonus[i] > 0) {
				comboCountingView.labelDamageBonus.text = "+  " + damageBonus[i] * 100 + "%";
				comboCountingView.damageBonusTweener.PlayForward();
			}
			// healBonus can be shorter than damageBonus, so the index is bounds-checked before it
			// is read.
			if(healBonus.Count > 0 && i < healBonus.Count && healBonus[i] > 0) {
				comboCountingView.labelHealBonus.text = "+ "+ healBonus[i] * 100 + "%";
				comboCountingView.healBonusTweener.PlayForward();
			}

			yield return new WaitForSeconds(0.6f);
		}

		yield return new WaitForSeconds(0.05f * damageBonus.Count);
		foreach(UnitController unitController in unitControllers) {
			if(unitController.battleUnit == null || unitController.battleUnit.isDead)
				continue;

			PlayerUnitView playerUnitView = unitController.unitView as PlayerUnitView;
			if(healBonus.Count > 0) {
				// Uses the last heal bonus and falls back to the one before it only when the last
				// is zero and there are more than two entries. For example, [0.3, 0.2, 0] gives
				// 0.2, while [0.3, 0] stays 0.
				float bonus = healBonus[healBonus.Count - 1];
				if(bonus == 0 && healBonus.Count > 2)
					bonus = healBonus[healBonus.Count - 2];
				unitController.battleUnit.healBonus = bonus;
				actionGenerator.GenerateEffect(playerUnitView.gameObject, "MS_HH", "effect_on_player");
				int addedHealPoint = playerUnitView.unitController.battleUnit.GetBonusHealPoint();
				StartCoroutine(playerUnitView.unitController.ChangeHealthPoint(addedHealPoint));
				StartCoroutine(playerUnitView.unitController.Healed(playerUnitView.unitController, addedHealPoint, "MS_HH"));
			} else {
				// With no heal steps, each living unit gets the neutral heal multiplier of 1 and
				// no heal effect.
				unitController.battleUnit.healBonus = 1f;
			}
		}

		yield return new WaitForSeconds(0.8f);
		HideAttackDamageTexts();
		comboCountingView.gameObject.SetActive(false);
	}

	/// <summary>
	/// Turns off the damage number animator on every party view, dead or alive.
	/// </summary>
	public void HideAttackDamageTexts() {
		foreach(UnitView unitView in partyView.unitViews) {
			PlayerUnitView playerUnitView = unitView as PlayerUnitView;
			playerUnitView.damageBonusAnimator.EnableComponent(false);
		}
	}
}

}
