/*
 * Collects units whose skills are ready into a queue and casts them one at a time in the order
 * they arrived. Units come in through a message listener that is registered in Awake and removed
 * in OnDestroy. AddToSkillQueue filters each unit and, for player units only, asks SkillQueueView
 * to show an icon for it. ProcSkillInQueue takes the front unit, animates its icon if it is a
 * player unit, runs its skill against its party's target party, and then calls itself again until
 * the queue is empty or that party is defeated. Because of this, the view's icon list only follows
 * the player units in the queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Pelsaza.Battle
{
	public class SkillQueueController : MonoBehaviour
	{
		public const string MSG_ADD_TO_SKILL_QUEUE = "MSG_ADD_TO_SKILL_QUEUE";
		public SkillQueueView skillQueueView;
		List<UnitController> queue = new List<UnitController>();
		UnitController currentController;

		void Awake()
		{
			// The handler is passed as a string, so it has to stay the same as the name of the
			// AddToSkillQueue method below.
			MessageManager.Instance.RegisterListener (new Listener (MSG_ADD_TO_SKILL_QUEUE, gameObject, "AddToSkillQueue"));
		}

		void OnDestroy()
		{
			MessageManager.Instance.RemoveListener (MSG_ADD_TO_SKILL_QUEUE, gameObject);
		}

		public void ClearQueue(){
			queue = null;
			queue = new List<UnitController> ();
			skillQueueView.ClearUnitViews ();
		}

		public bool IsUnitInQueue(UnitController unitController){
			return queue.Contains(unitController);
		}

		void AddToSkillQueue(ObjectMessage objMsg){
			UnitController add = objMsg.obj as UnitController;
			// A unit whose skill is impeded, or one that arrives while the round is ending, is
			// dropped without any message.
			if (add.battleUnit.isImpedeSkill == true || BattleManager.StateCheck (BattleManager.BattleState.RoundEnd)) {
				return;
			}
            // Rejects a unit that is already queued, that is casting right now
            // (currentController), that is not ready, or that has no skill effects to run.
            if (queue.Contains(add) || !add.IsSkillReady || currentController == add || add.battleUnit.skillEffects.Length == 0)
            {
                return;
            }
            Debug.Log("allowed to cast!");
			if (add is PlayerUnitController) {
				PlayerUnitView playerUnitView = add.unitView as PlayerUnitView;
				if (!playerUnitView.IsSkillProcAble()) {
					return;
				}
				// Clearing the ready flag stops the same player unit from passing the
				// IsSkillProcAble check again before it has cast.
				playerUnitView.SetReadyForSkillProc (false);
			}
			queue.Add (add);
			if (add is PlayerUnitController) {
				UnitIconDataSet unitIconDataSet = new UnitIconDataSet ();
				unitIconDataSet.unitId = add.battleUnit.unitId;
				unitIconDataSet.elementType = add.battleUnit.elementType.ToString ();
				skillQueueView.AddCaster (unitIconDataSet);
			}
		}

		public IEnumerator ProcSkillInQueue(){
			if (queue.Count == 0) {
				yield break;
			}
			// currentController stays set until the skill finishes, so AddToSkillQueue refuses to
			// queue the unit that is casting.
			currentController = queue.Shift ();
			// do some animation
			if (currentController is PlayerUnitController && skillQueueView.unitIconQueue.Count > 0) {
				skillQueueView.procSkillUnit = skillQueueView.unitIconQueue.Shift();
				foreach (Transform trans in skillQueueView.procSkillUnit.transform) {
					trans.gameObject.layer = LayerMask.NameToLayer("battle_system_ui");
				}
				Go.to (skillQueueView.procSkillUnit.transform, 0.5f, new GoTweenConfig ().localPosition (new Vector3 (105f, 140f, -3f)).setEaseType (GoEaseType.QuadOut));
				yield return new  WaitForSeconds (0.1f);
				skillQueueView.MoveForward (0);
				skillQueueView.unitIconProcSkillAnim.replay = true;
				yield return new WaitForSeconds (0.5f);
				TweenScale tweenStart = skillQueueView.procSkillUnit.GetComponent<TweenScale> ();
				tweenStart.from = new Vector3 (0.7f,0.7f,1f);
				tweenStart.to = new Vector3 (3.0f, 3.0f, 1f);
				tweenStart.PlayForward ();
                TweenAlpha tweenAlpha = skillQueueView.procSkillUnit.GetComponent<TweenAlpha>();
                tweenAlpha.enabled = true;
                yield return new WaitForSeconds (0.1f);
			}
			// The skill is aimed at the caster's party's target party, passed as a one-element
			// array, and this coroutine waits for it to finish.
			yield return StartCoroutine (currentController.ProcSkill (new PartyController[]{ currentController.partyController.targetPartyController }));
			skillQueueView.RemoveProcSkillUnit ();
			// If the target party is defeated, processing stops here and any units still queued
			// are left in the queue.
			if (currentController.partyController.targetPartyController.IsPartyDefeated () == false) {
				currentController = null;
			} else {
				currentController = null;
				yield break;
			}
			if (queue.Count > 0) {
				// The recursive call waits for the next cast, so all queued skills run strictly
				// one after another.
				yield return StartCoroutine (ProcSkillInQueue ());
			}
		}
	}
}
