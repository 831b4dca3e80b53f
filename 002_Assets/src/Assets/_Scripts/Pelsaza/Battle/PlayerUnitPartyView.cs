/*
 * Party-level view for the player's unit cards. On defeat it plays a sound, starts the
 * mission-fail display, waits three seconds, and then hands over to the party controller's
 * continue box. It also shows aim counters by slot and toggles combo effects and index labels on
 * each card. It flips the element frames of living units, starting each card's tween 0.1 seconds
 * after the one before, in slot order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Pelsaza.Battle {

public class PlayerUnitPartyView : UnitPartyView {
	public PlayerAimIconView[] aimIconViews;

	private TweenRotation[] tweenRotations;

	public override void PartyDefeatedAction() {
		MQAudioPlayer.instance.PlaySE("bt_defeat");

		StartCoroutine(PlayMissionAnim());
	}

	public IEnumerator PlayMissionAnim() {
		// Assumes the linked controller is a PlayerPartyController; the direct cast throws
		// otherwise.
		PlayerPartyController playerPartyController = (PlayerPartyController) partyController;
		
		StartCoroutine(playerPartyController.systemController.DisplayMissionFail(true));
		yield return new WaitForSeconds(3f);
		
		playerPartyController.DisplayContinueMessageBox();
	}
	
	public void AddAimTarget(int slot) {
		// Slots are 1-based, so slot 1 updates aimIconViews[0].
		aimIconViews[slot - 1].AddAimNum();
		aimIconViews[slot - 1].SetActive(true);
	}

	public void HidePartyAimIconViews() {
		foreach(PlayerAimIconView aimIconView in aimIconViews)
			aimIconView.SetActive(false);
	}

	public void SetActiveComboMatchedEffect(bool active) {
		foreach(UnitView unitView in unitViews) {
			PlayerUnitView playerUnitView = unitView as PlayerUnitView;
			playerUnitView.comboMatchedEffect.SetActive(active);
			playerUnitView.elementView.labelIndex.enabled = active;
		}
	}

	public void RotateToElement() {
		// Turns the frames from 0 to 180 degrees on Y, while RotateToBuff turns them from 180 to
		// 360, which ends where the first flip began.
		StartCoroutine(RotateUnitFrame(0f, 180f, 0.2f));
	}

	public void RotateToBuff() {
		StartCoroutine(RotateUnitFrame(180f, 360f, 0.2f));
	}

	private IEnumerator RotateUnitFrame(float from, float to, float duration) {
		// The list is rebuilt on every call, so units that died since the last flip are left out.
		tweenRotations = GetRotateTweenerBySlots();

		foreach(TweenRotation tweener in tweenRotations) {
			tweener.from = new Vector3(0f, from, 0f);
			tweener.to = new Vector3(0f, to, 0f);
			tweener.duration = duration;

			tweener.enabled = true;
			tweener.PlayForward();
			yield return new WaitForSeconds(0.1f);
		}
	}

	private TweenRotation[] GetRotateTweenerBySlots() {
		List<UnitView> unitViews = GetUnitViewBySlot();
		List<TweenRotation> results = new List<TweenRotation>();
		foreach(UnitView unitView in unitViews) {
			// The controller null check comes first, so battleUnit is read only for filled slots.
			if(unitView.unitController == null || unitView.unitController.battleUnit.isDead)
				continue;

			PlayerUnitView playerUnitView = unitView as PlayerUnitView;
			results.Add(playerUnitView.elementFrameSpriteLoader.transform.GetComponent<TweenRotation>());
		}
		return results.ToArray();
	}

	public void DisplayComboElementIndex(bool enable) {
		foreach(UnitView unitView in unitViews) {
			unitView.elementView.labelIndex.enabled = enable;
		}
	}
}

}
