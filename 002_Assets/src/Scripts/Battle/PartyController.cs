/*
 * Base behaviour for one side of a battle. DeployPartyView pairs each unit data entry with a
 * slot's controller and view. It can then add leader-skill buffs from the first slot and from a
 * friend supporter in the last slot. During play, Attack walks the party's living slot units and
 * picks each one's targets: the focus target first, then a manual selection, then random living
 * slots. AddFever fills a gauge that shows the fever component once it is full. Subclasses supply
 * GetAttackTargetsCount and may override SetSelectedAttackTargets.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;

namespace Pelsaza.Battle
{
	public abstract class PartyController : MonoBehaviour, IBattleUnit
	{
		public int partyIndex;
		public UnitPartyView partyView;
		public UnitController[] unitControllers;
		public BattleActionGenerator actionGenerator;
		// 我方實際選擇攻擊對象
		public Dictionary<UnitController, int[]> selectedAttackTargets;
		public CountdownController countdownController;
		public PartyController targetPartyController;
		public SkillCutSceneController skillCutSceneController;
		public UnitController[] lastAttackTargets;

		[HideInInspector]
		public List<DataUnitBase> unitsData;

		public int feverMax = 100;
		public int fever;
		[HideInInspector]
		public UnitController focusTarget;
		public bool stopAllAttack;

		[HideInInspector]
		public int focusSlot;
		protected bool isCalculateLeaderBonus;
		protected bool isSupporterFriend;

		/// <summary>
		/// True when no unit has a battle unit that is alive and still has a view; an empty
		/// unitControllers array also counts as defeated.
		/// </summary>
		public bool IsPartyDefeated()
		{
			foreach(UnitController unitController in unitControllers)
			{
				if(unitController.battleUnit != null && !unitController.battleUnit.isDead && unitController.unitView != null)
				{
					return false;
				}
			}
			return true;
		}

		public void DeployPartyView(bool calculateLeaderBonus = true)
		{
			Dictionary<int, int> elementAmount = new Dictionary<int, int>();
			isCalculateLeaderBonus = calculateLeaderBonus;

			// Runs over the shorter of unitsData and unitControllers, and a null data entry leaves
			// its slot undeployed.
			for (int i = 0; i < unitsData.Count; i++)
			{
				if (i >= unitControllers.Length)
				{
					break;
				}
				
				if(unitsData[i] == null)
				{
					continue;
				}

                DataUnitBase unitData = unitsData[i];
                
				unitData.CalculateTotalEquipmentValue();

				if(!elementAmount.ContainsKey(unitData.element_type))
				{
					elementAmount[unitData.element_type] = 0;
				}
				elementAmount[unitData.element_type]++;

				partyView.partyController = this;
				unitControllers[i].partyController = this;
				// Counts units per element: the first unit of an element gets elementIndex 1, the
				// second unit of the same element gets 2, and so on.
				partyView.unitViews[i].elementView.elementIndex = elementAmount[unitData.element_type];
				unitControllers[i].DeployUnitView(partyView.unitViews[i], unitData, calculateLeaderBonus);

				// Only the last slot can mark a friend supporter, which CheckLeaderSkillBuff then
				// uses to add a second leader bonus.
				if (i == unitControllers.Length - 1 && FriendController.IsFriendID(unitData.member_id))
				{
					isSupporterFriend = true;
				}
			}
			CheckLeaderSkillBuff();
		}

		/// <summary>
		/// Does nothing unless the last DeployPartyView call asked for the leader bonus;
		/// PVPBattleManager passes false.
		/// </summary>
		protected void CheckLeaderSkillBuff(bool isFillHP = true)
		{
			if (isCalculateLeaderBonus)
			{
				AddLeaderBonus(unitControllers[0].battleUnit);
				if (unitControllers[unitControllers.Length-1].battleUnit != null && isSupporterFriend)
				{
					Debug.Log("Add supporter buff");
					AddLeaderBonus(unitControllers[unitControllers.Length-1].battleUnit);
				}
				// HP is filled after the bonuses are added, so each unit's hp is set from maxHp as
				// it stands with the buffs in place.
				if (isFillHP)
				{
					foreach (UnitController unitController in unitControllers)
					{
						if (unitController.battleUnit == null)
							continue;
						unitController.battleUnit.hp = unitController.battleUnit.maxHp;
					}
				}
			}
		}

		private void AddLeaderBonus(BattleUnit battleUnit)
		{
			if (battleUnit == null)
				return;
			if (battleUnit.leaderSkillEffects == null)
				return;
			
			var skillEffects = battleUnit.leaderSkillEffects;
			if (skillEffects == null)
				return;
			
			// Every scope of every effect picks its own targets, and each target gets its own
			// handler marked as a leader-skill effect.
			foreach(Effect effect in skillEffects)
			{
				if (effect == null)
					continue;
				foreach(FilterCondition scope in effect.effectData.scope)
				{
					var unitControllers = scope.GetTargets(battleUnit.unitController, this, this);
					foreach(UnitController unitController in unitControllers)
					{
						if(unitController.battleUnit == null)
						{
							continue;
						}
						EffectDataHandler effectDataHandler = EffectDataHandlerFactory.Generate(effect);
						effectDataHandler.attacker = battleUnit.unitController;
						effectDataHandler.target = unitController;
						effectDataHandler.effect.effectType = Effect.EffectType.LeaderSkill;
						Buff buff = unitController.battleUnit.AddBuff(effectDataHandler, 999);
						if (effectDataHandler.effect.effectData.to_field != "hp")
							buff.Count(false);
					}
				}
			}
		}
		
		public IEnumerator Attack(IBattleUnit[] partyControllers)
		{
			foreach(IBattleUnit targetPartyController in partyControllers)
			{
				PartyController targetParty = (PartyController) targetPartyController;
				
				UnitController[] Attacker_Slot_Units = partyView.GetPartyUnitBySlot();
				foreach (UnitController unitController in Attacker_Slot_Units)
				{
					if (unitController == null || unitController.battleUnit == null || unitController.battleUnit.isDead)
					{
						continue;
					}
					
					UnitController[] selectedTargets = GetSelectedAttackTargets(unitController, targetParty);
					
					// In fever mode the player's units attack without waiting, so their attacks
					// overlap. Otherwise each attack finishes before the next unit acts.
					if(BattleManager.isFeverMode && this is PlayerPartyController)
					{
						StartCoroutine(unitController.Attack(selectedTargets));
					}else
					{
						yield return StartCoroutine(unitController.Attack(selectedTargets));
					}
					
					// Once this target party is defeated, the remaining units skip it and the loop
					// moves to the next party in the list.
					if (targetParty.IsPartyDefeated())
					{
						break;
					}
				}
			}
		}

		public IEnumerator ProcSkill(IBattleUnit[] partyControllers, EffectDataHandler effHandler = null)
		{
			yield break;
		}
		
		public UnitController[] GetSelectedAttackTargets(UnitController unitController, PartyController targetParty) 
		{
			UnitController[] result;
			// A living focus target overrides every other choice; focusTarget.battleUnit must be
			// non-null for this check.
			if(focusTarget != null && !focusTarget.battleUnit.isDead)
			{
				result = new UnitController[] {  focusTarget  };
			}else if (selectedAttackTargets != null && selectedAttackTargets.Count > 0 && selectedAttackTargets.ContainsKey(unitController)) 
			{
				result = targetParty.partyView.GetUnitBySlot(selectedAttackTargets[unitController]);
			}else
			{
				result = targetParty.GetAttackTargets(GetAttackTargetsCount(null));
			}
			return result;
		}
		
		public abstract int GetAttackTargetsCount(Dictionary<string, string> targetsCountSelectionRule = null);
		
		public void AddFever(int fevr)
		{
			fever += fevr;
			if (countdownController != null)
			{
				countdownController.countdownView.CDSliderHandler.smoothSliding = true;
				countdownController.countdownView.CDSliderHandler.SetGoalValue(fever, feverMax);
			}
			// Clamps at the maximum, so fever 90 plus 20 is stored as 100, and then starts the
			// ready sequence.
			if (fever >= feverMax)
			{
				fever = feverMax;
				StartCoroutine(SetFeverReady());
			}
		}

		IEnumerator SetFeverReady()
		{
			if (countdownController != null)
			{
				// Waits one second divided by the slider speed, then turns smooth sliding off and
				// shows the fever component. Without a countdown controller nothing happens.
				yield return new WaitForSeconds(1f/countdownController.countdownView.CDSliderHandler.speed);
				countdownController.countdownView.CDSliderHandler.smoothSliding = false;
				CheckFever();
			}
		}

		public void CheckFever()
		{
			// The fever component is shown only while fever has reached feverMax.
			countdownController.DisplayFeverComponent((fever >= feverMax));
		}
		
		public int[] GetRandomSlots(int count, bool ignoreDead = true, bool isUniqueTarget = true)
		{
			List<int> unitSlotList = GetUnitSlots(ignoreDead);
			// With unique targets the count is capped at the number of slots, so 3 requested with
			// 2 living units gives 2. Repeated targets need no cap.
			if(isUniqueTarget && count > unitSlotList.Count)
			{
				count = unitSlotList.Count;
			}
			
			int[] unitSlots = TargetSelectionController.GetRandomTargets(unitSlotList, count, isUniqueTarget);
			return unitSlots;
		}
		
		public UnitController[] GetAttackTargets(int count, bool ignoreDead = true)
		{
			int[] randomSlots = GetRandomSlots(count, ignoreDead);

			return partyView.GetUnitBySlot(randomSlots);
		}
		
		public List<int> GetUnitSlots(bool igonreDead = true)
		{
			List<int> unitSlot_list = new List<int>();
			foreach(UnitController unitController in unitControllers)
			{
				// Slots without a battle unit or a view are never listed, and dead ones are left
				// out only when igonreDead is true.
				if(unitController.battleUnit == null || unitController.unitView == null)
				{
					continue;
				}
				if(igonreDead && unitController.battleUnit.isDead)
				{
					continue;
				}

				int unitSlot =  unitController.GetUnitSlotNum();
				unitSlot_list.Add(unitSlot);
			}
			return unitSlot_list;
		}
		
		/// <summary>
		/// Empty by default, for subclasses to override.
		/// </summary>
		public virtual void SetSelectedAttackTargets(PartyController targetParty)
		{
		}
	}
}
