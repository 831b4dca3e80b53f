/*
 * Runs one battle turn for the parties registered with it, as coroutines that wait until each
 * attack or skill step finishes. Parties are added in order and keep their list index, which the
 * turn loops use to keep a unit or party from attacking its own side. FightByFieldOrder lets each
 * living unit act in an order sorted by a stat read through reflection, while TeamFight and
 * FeverFight let whole parties attack each other. Each ends by broadcasting the TurnEnd state
 * change unless a party was defeated, or, in FightByFieldOrder, attacks were stopped, so the
 * battle manager advances only while the fight is still open.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Pelsaza.Battle
{
	public class FightController : MonoBehaviour 
	{
		public TargetSelectionController targetSelector;
		public EffectController effectController;
		public SkillQueueController skillQueueController;
		
		/// <summary>
		/// The list is typed as IBattleUnit, but every loop casts entries back to PartyController,
		/// and AddFightParty only accepts PartyController.
		/// </summary>
		private List<IBattleUnit> parties = new List<IBattleUnit>();
		
		public void AddFightParty(PartyController partyController)
		{
			// The index is the party's position in the list, so the first party gets 0, which
			// FeverFight treats as the player's party.
			partyController.partyIndex = parties.Count;
			parties.Add(partyController);
		}
		
		public IEnumerator StartFight()
		{
			// Turn order is by move_speed, highest first.
			yield return StartCoroutine(FightByFieldOrder("move_speed"));
		}
		
		public IEnumerator FightByFieldOrder(string field)
		{
			MQAudioPlayer.instance.PlaySE("ui_click");
			
			List<UnitController> unitControllers = GetAllUnitControllers();
			// Comparing the second unit to the first sorts in descending order, so with move_speed
			// 12 and 8 the unit at 12 acts first. Missing members or null values read as 0.
			unitControllers.Sort(delegate(UnitController firstPair, UnitController nextPair) {
				return float.Parse(GetFieldValue(nextPair.battleUnit, field)).CompareTo(float.Parse(GetFieldValue(firstPair.battleUnit, field)));
			});
			
			bool isPartyDefeat = false;
			bool isBreakAttack = false;
			bool isCastedSkill = false;	
			
			SetTargetParty();
		
			foreach (UnitController unitController in unitControllers) 
			{
				// Each living unit acts once against every party other than its own, so with two
				// parties that is one action per unit.
				for(int i = 0; i < parties.Count; i++)
				{
					if(i == unitController.partyController.partyIndex)
					{
						continue;
					}
					
					if(unitController.battleUnit.isDead)
					{
						continue;
					}
					
					PartyController targetPartyController = parties[i] as PartyController;
					
					// A stop flag on the acting unit's party ends the whole turn and also
					// suppresses the TurnEnd message at the end.
					if(unitController.partyController.stopAllAttack)
					{
						isBreakAttack = true;
						break;
					}
					
					isCastedSkill = false;
					
					// Targets are chosen before the skill check, so a unit that does not cast
					// attacks these same targets.
					UnitController[] selectedTargets = unitController.partyController.GetSelectedAttackTargets(unitController, targetPartyController);
					
					// A skill replaces the normal attack only when effects exist, the skill is
					// ready, auto-cast is on and nothing impedes it. The unit is queued by message
					// rather than being called directly.
					if (unitController.battleUnit.skillEffects != null && unitController.IsSkillReady && unitController.isAutoCastSkill && !unitController.battleUnit.isImpedeSkill) 
					{
						Debug.Log(unitController.battleUnit.unitId+" is casting skill");
						MessageManager.Instance.SendToListeners(new ObjectMessage("MSG_ADD_TO_SKILL_QUEUE", unitController));
						isCastedSkill = true;
					}
					
					// The queue is processed on every step, whether or not this unit cast.
					yield return StartCoroutine(skillQueueController.ProcSkillInQueue());
					
					// Assigning inside the condition keeps the result so the outer loop can stop.
					// Both the target and the attacker's own party are checked, before and after
					// the attack.
					if(isPartyDefeat = targetPartyController.IsPartyDefeated())
					{
						targetPartyController.partyView.PartyDefeatedAction();
						break;
					}
					
					if(isPartyDefeat = unitController.partyController.IsPartyDefeated())
					{
						unitController.partyController.partyView.PartyDefeatedAction();
						break;
					}
					
					if(!isCastedSkill)
					{
						yield return StartCoroutine(unitController.Attack(selectedTargets));
					}
					
					if(isPartyDefeat = targetPartyController.IsPartyDefeated())
					{
						targetPartyController.partyView.PartyDefeatedAction();
						break;
					}
					
					if(isPartyDefeat = unitController.partyController.IsPartyDefeated())
					{
						unitController.partyController.partyView.PartyDefeatedAction();
						break;
					}
				}
				
				if(isPartyDefeat || isBreakAttack)
				{
					break;
				}
			}
			
			// Buff effects tick for units still alive after all actions, even when the turn ended
			// early through a defeat or a stop.
			foreach (UnitController unitController in unitControllers) 
			{
				if (unitController.battleUnit.isDead) 
				{
					continue;
				}
					
				unitController.battleUnit.RunBuffEffect("immediately");
				unitController.battleUnit.RunBuffEffect("turn_end");	
			}
			
			// The one-second pause comes before the skill-ready markers are shown.
			yield return new WaitForSeconds(1.0f);
			
			foreach (UnitController unitController in unitControllers) 
			{
				if (unitController.battleUnit.isDead) 
				{
					continue;
				}
					
				// Units already waiting in the skill queue are not flagged again.
				if (unitController.IsSkillReady && !skillQueueController.IsUnitInQueue(unitController)) 
				{
					unitController.unitView.SetReadyForSkillProc(true);
				}
			}
			
			// A final pass over all parties catches defeats that only appear after the buff
			// effects above.
			if(!isPartyDefeat)
			{
				for(int i = 0; i < parties.Count; i++)
				{
					PartyController targetPartyController = parties[i] as PartyController;
					if(isPartyDefeat = targetPartyController.IsPartyDefeated())
					{
						targetPartyController.partyView.PartyDefeatedAction();
						break;	
					}
				}
			}
			
			if(!isPartyDefeat && !isBreakAttack)
			{		
				MessageManager.Instance.SendToListeners(new ObjectMessage("BattleManager.ChangeState", BattleManager.BattleState.TurnEnd));	
			}
		}
	
		private List<UnitController> GetAllUnitControllers()
		{
			List<UnitController> unitList = new List<UnitController>();
			for(int i = 0 ; i < parties.Count ; i++)
			{
				PartyController partyController = parties[i] as PartyController;
		
				foreach (UnitController unitController in partyController.unitControllers) 
				{
					if(unitController.battleUnit == null)
					{
						continue;
					}
					
					unitList.Add(unitController);
				}
			}
		
			return unitList;
		}
		
		/// <summary>
		/// Each party's target is overwritten once for every other party, so it ends up pointing at
		/// the last other party in list order. With two parties, each targets the other.
		/// </summary>
		private void SetTargetParty()
		{
			for(int i = 0; i < parties.Count; i++)
			{
				for(int j = 0; j < parties.Count; j++)
				{
					if(i == j)
					{
						continue;
					}
					
					PartyController attackerPartyController = parties[i] as PartyController;
					PartyController targetPartyController = parties[j] as PartyController;
					
					attackerPartyController.targetPartyController = targetPartyController;
				}
			}
		}
	
		/// <summary>
		/// Parties attack in list order; a defeat stops both loops and skips TurnEnd.
		/// </summary>
		public IEnumerator TeamFight()
		{
			bool isEventTrigged = false;
			
			SetTargetParty();
			
			for(int i = 0; i < parties.Count; i++)
			{
				for(int j = 0; j < parties.Count; j++)
				{
					if(i == j)
					{
						continue;
					}
					
					PartyController attackerPartyController = parties[i] as PartyController;
					PartyController targetPartyController = parties[j] as PartyController;
					
					yield return StartCoroutine(attackerPartyController.Attack(new PartyController[] { targetPartyController }));
					
					if(isEventTrigged = targetPartyController.IsPartyDefeated())
					{
						targetPartyController.partyView.PartyDefeatedAction();
						break;
					}
				}
				
				if(isEventTrigged)
				{
					break;
				}
			}
			
			if(!isEventTrigged)
			{
				MessageManager.Instance.SendToListeners(new ObjectMessage("BattleManager.ChangeState", BattleManager.BattleState.TurnEnd));
			}
		}
		
		public IEnumerator FeverFight()
		{
			MQAudioPlayer.instance.PlaySE("ui_click");
			
			bool isEventTrigged = false;
			
			PartyController attackerPartyController = null;
			PartyController targetPartyController = null;
			
			SetTargetParty();
			
			for(int i = 0; i < parties.Count; i++)
			{
				for(int j = 0; j < parties.Count; j++)
				{
					if(i == j)
					{
						continue;
					}
					
					attackerPartyController = parties[i] as PartyController;
					targetPartyController = parties[j] as PartyController;
					
					yield return StartCoroutine(attackerPartyController.Attack(new PartyController[] { targetPartyController }));
				}
				// Every party attacks every other party, with a two-second pause after each
				// attacker's round. The defeat check then looks only at the last target attacked.
				yield return new WaitForSeconds(2.0f);
				
				if(isEventTrigged = targetPartyController.IsPartyDefeated())
				{
					targetPartyController.partyView.PartyDefeatedAction();
					break;
				}
				
				if(isEventTrigged)
				{
					break;
				}
			}
			
			// run team buff effects processed after parties attack
			PartyController playerParty = parties[0] as PartyController;
			// Only the first registered party gets its turn counter advanced, skill-ready markers
			// and buff ticks. Units with no battle unit, and dead units, are skipped.
			foreach (UnitController unitController in playerParty.unitControllers) 
			{
				if (unitController.battleUnit == null || unitController.battleUnit.isDead) 
				{
					continue;
				}
				
				unitController.turn++;
				
				if (unitController.IsSkillReady) 
				{
					unitController.unitView.SetReadyForSkillProc(true);
				}
				
				unitController.battleUnit.RunBuffEffect("immediately");
				unitController.battleUnit.RunBuffEffect("turn_end");	
			}
			
			if(!isEventTrigged)
			{
				MessageManager.Instance.SendToListeners(new ObjectMessage("BattleManager.ChangeState", BattleManager.BattleState.TurnEnd));
			}	
		}
	
		/// <summary>
		/// Reads a public field, or failing that a public property, by name and returns it as text.
		/// A null object, a missing member or a null value all give "0", so such units sort as
		/// zero.
		/// </summary>
		private string GetFieldValue(object obj, string fieldName)
		{
			if(obj == null)
			{
				return "0";
			}
					
			object value = null;
			
			if(obj.GetType().GetField(fieldName) != null)
			{
				value = obj.GetType().GetField(fieldName).GetValue(obj);
			}
			else if(obj.GetType().GetProperty(fieldName) != null)
			{
				value = obj.GetType().GetProperty(fieldName).GetValue(obj, null);
			}
			
			if(value == null)
			{
				return "0";
			}
			else
			{
				return value.ToString();
			}
		}
	}
}
