/*
 * Controls one battle unit. DeployUnitView binds a UnitView and builds the BattleUnit. Attack,
 * ProcSkill, RunEffect, Punched and Healed are coroutines that drive the view's animations and
 * change hp, and both damage and healing end in ChangeHealthPoint. The turn counter is shared:
 * Attack and RunEffect raise it, ProcSkill resets it, and IsSkillReady compares it with the
 * skill's turn count, which may include a random extra drawn once per charge. The Proxy methods
 * let callers that are not coroutines start these on this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Pelsaza.Battle
{
	public class UnitController : MonoBehaviour, IBattleUnit
	{
		public PartyController partyController = null;
		public UnitView unitView = null;
		public BattleUnit battleUnit = null;
		/// <summary>
		/// Reads through unitView, so it is usable only after DeployUnitView has run.
		/// </summary>
		public ActionView actionView {
			get {
				return unitView.actionView;
			}
		}
		[HideInInspector]public int[] attackNumbers = null;

		// 誰の行動ターンか（increleも兼ねてる） 味方が発動したスキルの効力が切れるまでの時間とかも計算できる
		public int turn = 0;

		/// <summary>
		/// Whether the unit will auto cast skill or not
		/// Normal member : false
		/// NPC member : true
		/// </summary>
		public bool isAutoCastSkill = false;

		/// <summary>
		/// Attack probability when the unit attack
		/// </summary>
		private Dictionary<string, string> _attackTimesProbability = null;
		/// <summary>
		/// When the value is unset or empty, the getter returns a fresh dictionary with the single
		/// entry "1" to "100". Changes made to that fallback are not kept.
		/// </summary>
		public Dictionary<string, string> attackTimesProbability{
			set {
				_attackTimesProbability = value;
			}
			get {
				if(_attackTimesProbability is Dictionary<string, string> == false || _attackTimesProbability.Count == 0) {
					return new Dictionary<string, string>() {
						{"1", "100"}
					};
				}

				return _attackTimesProbability;
			}
		}

		/// <summary>
		/// 单位每回合离充能只剩某个区间的随机回合数了！
		/// </summary>
		public bool isRandomAdditionalTurn = false;
		/// <summary>
		/// This is the upper bound of the random extra turns. Random.Range with int arguments
		/// excludes its maximum, so with skillTurn 3 and 2 here the charge needs 3 to 5 turns.
		/// </summary>
		public int skillAdditionalTurn = 0;

		/// <summary>
		/// 技能是否准备完毕？这个判断决定了下一回合能不能发动技能
		/// </summary>
		public bool IsSkillReady{
			// The first read after a reset draws the random turn count and caches it. Later reads
			// reuse it until ProcSkill clears isAlreadyRandomSkillTurn. A skill turn count of 0 is
			// never ready. With a drawn count of 4, turn 3 is not ready and turn 4 is.
			get{
				if(isRandomAdditionalTurn){
					if(!isAlreadyRandomSkillTurn){
						// 随机一个技能将要需要的回合数！
						// battleUnit.skillTurn 单纯技能本身需要的回合数
						randomedSkillTurn = battleUnit.skillTurn;
						randomedSkillTurn += UnityEngine.Random.Range(0, skillAdditionalTurn + 1);
						isAlreadyRandomSkillTurn = true;
						Debug.Log("randomed new skill turn: " + randomedSkillTurn);
					}
				} else {
					randomedSkillTurn = battleUnit.skillTurn;
				}
				return randomedSkillTurn > 0 && turn >= randomedSkillTurn;
			}
		}

		private bool isAlreadyRandomSkillTurn = false;
		private int randomedSkillTurn = 0;

		/// <summary>
		/// The BattleUnit is built before equipment values are added. SetupUnitView, the subclass
		/// hook, runs last, after everything else is set.
		/// </summary>
		public void DeployUnitView(UnitView view, DataUnitBase unitData, bool calculateEquipmentBonus = true)
		{
			unitView = view;
			unitData.isCalculatedData = true;

			battleUnit = new BattleUnit(unitData, this);

			if (unitView.emptySlot != null)
				unitView.emptySlot.SetActive(false);

			unitView.SetUnitActive(true);

			unitView.healthBarHandler.ResetSlider();

			// The image loads as a coroutine, and the rest of the setup goes on without waiting
			// for it.
			StartCoroutine(SetUnitImage(unitData.skin_code));
			unitView.elementView.SetSprite(unitData.element_type);

			unitView.unitController = this;

			if (unitView.labelUnitId != null)
				unitView.labelUnitId.text = unitData.unit_id;

			if (calculateEquipmentBonus)
			{
				battleUnit.AddEquipmentValues();
			}

			SetupUnitView(unitData);
		}

		IEnumerator SetUnitImage(string skinCode)
		{
			// The background appears only after the sprite has finished loading.
			yield return StartCoroutine(unitView.unitSpriteLoader.SetSprite(skinCode, skinCode));
			if (unitView.imageBackground != null)
				unitView.imageBackground.SetActive(true);
		}

		public int GetUnitSlotNum()
		{
			// The slot number is parsed from the parent object's name, so the parent must be named
			// as an integer, such as "3".
			return int.Parse(unitView.transform.parent.name);
		}

		public IEnumerator Attack(IBattleUnit[] targets)
		{
			// If there are no targets or attacking is impeded, the method ends at once without
			// raising turn.
			if (targets.Length == 0 || battleUnit.isImpedeAttack)
				yield break;

			// バフかかってるなら通常攻撃前に発動させる
			battleUnit.RunBuffEffect("before_attack");

			yield return StartCoroutine(unitView.AttackAction());

			// The array has one entry per target. Skipped targets leave null entries at its end.
			partyController.lastAttackTargets = new UnitController[targets.Length];
			int index = 0;
			foreach (IBattleUnit target in targets)
			{
				UnitController unitController = (UnitController)target;

				if (unitController == null || unitController.battleUnit == null)
					continue;

				// A dead target is replaced by the first unit from its own party's
				// GetAttackTargets(1, true). If that returns none, the target is skipped.
				if (unitController.battleUnit.isDead)
				{
					UnitController[] targetUnitControllers = unitController.partyController.GetAttackTargets(1, true);
					if (targetUnitControllers.Length == 0)
						continue;
					unitController = targetUnitControllers[0];
				}

				partyController.lastAttackTargets[index] = unitController;
				index++;

				if (unitController != null)
				{
					DamageType damageType;
					int damage = battleUnit.GetAttackDamage(unitController.battleUnit, out damageType);
					// Punched is started without waiting, so the hits on several targets play at
					// the same time.
					StartCoroutine(unitController.Punched(this, damage, damageType));
				}

				// バフかかってるなら通常攻撃後に発動させる
				battleUnit.RunBuffEffect("after_attack");

				// Add fever energy for party
				if (!BattleManager.isFeverMode)
				{
					// Fever energy depends on the attacker's element and the target's element. It
					// is added only while not in fever mode.
					int feverEnergy = Formula.GetFeverEnergy(battleUnit.elementType, unitController.battleUnit.elementType);
					partyController.AddFever(feverEnergy);
				}
			}
			yield return new WaitForSeconds(0.5f);

			// turn goes up once per attack, after the half-second pause, and counts toward the
			// skill charge.
			turn++;

			battleUnit.ClearTurnOverBuff("before_attack");
		}

		public IEnumerator ProcSkill(IBattleUnit[] unitControllers, EffectDataHandler effHandler = null)
		{
			// Checking IsSkillReady here may be the read that draws the random turn count.
			if(battleUnit == null || battleUnit.isDead || battleUnit.isImpedeSkill || !IsSkillReady)
				yield break;

			// Resetting both fields makes the next charge draw a new random turn count.
			turn = 0;
			isAlreadyRandomSkillTurn = false;
			unitView.SetReadyForSkillProc(false);

			// Enemy units also play their attack animation before the cut scene.
			if(this is EnemyUnitController)
				yield return StartCoroutine(unitView.AttackAction());

			// Start cut scene
			yield return StartCoroutine(unitView.SkillCutSceneAction());

			UnitController[] selectedTargets = null;
			string lastScope = string.Empty;
			// Only scope[0] of each effect is used to pick targets. Manual slot selections for
			// this unit win unless the range is "self" or "party". Next comes a living focus
			// target for "enemy_single". Otherwise targets are found again only when the range
			// differs from the previous effect's or none exist yet, so two effects in a row with
			// the same range share the first one's targets.
			foreach (Effect effect in battleUnit.skillEffects)
			{
				if (partyController.selectedAttackTargets != null && partyController.selectedAttackTargets.Count > 0 && 
					partyController.selectedAttackTargets.ContainsKey(this) && 
					effect.effectData.scope[0].range != "self" && effect.effectData.scope[0].range != "party")
				{
					selectedTargets = partyController.targetPartyController.partyView.GetUnitBySlot(
						partyController.selectedAttackTargets[this]);
					
				}
				else if (effect.effectData.scope[0].range == "enemy_single" && partyController.focusTarget != null && !partyController.focusTarget.battleUnit.isDead)
				{
					selectedTargets = new UnitController[]{ partyController.focusTarget };
				}
				else if (effect.effectData.scope[0].range != lastScope || selectedTargets == null)
				{
					// 获取技能影响对象的核心代码 ...
					Debug.Log("effect.effectData.scope[0].range: " + effect.effectData.scope[0].range);
					Debug.Log(partyController.targetPartyController);
					selectedTargets = effect.effectData.scope[0].GetTargets(this, partyController, partyController.targetPartyController);
				}

				lastScope = effect.effectData.scope[0].range;

				// Effects are started half a second apart without waiting for each other, so their
				// animations can overlap.
				StartCoroutine(RunEffect(effect, selectedTargets));
				yield return new WaitForSeconds(0.5f);
			}
			
		}

		public void ProxyRunEffect(Effect effect, UnitController[] selectedTargets, bool displayWhenMiss = true, float delayEffect = 0f){
			StartCoroutine(RunEffect(effect, selectedTargets, displayWhenMiss, delayEffect));
		} 

		public IEnumerator RunEffect(Effect effect, UnitController[] selectedTargets, bool displayWhenMiss = true, float delayEffect = 0f)
		{
			// Calc types "iup" and "imp" skip the cast animation.
			if (effect.effectData.calc_type != "iup" && effect.effectData.calc_type != "imp")
				yield return StartCoroutine(unitView.CastAction());

			float totalDurationTime = 0f;
			effect.caster = this;
			// The effect runs proc_time times. When proc_interval is non-empty it is indexed by i,
			// so it needs at least proc_time entries.
			for (int i = 0; i < effect.effectData.proc_time; i++)
			{
				if(effect.effectData.proc_interval.Length > 0)
					yield return new WaitForSeconds(effect.effectData.proc_interval[i]);
				// On the final pass, hp and both flower values are taken from their temp
				// counterparts before that pass's effects run. After the wait, the temp values are
				// set back from the real ones.
				if (i == effect.effectData.proc_time - 1)
				{
					battleUnit.hp = battleUnit.tempHp;
					battleUnit.hpFlower = battleUnit.tempHpFlower;
					battleUnit.mpFlower = battleUnit.tempMpFlower;
				}

				totalDurationTime += effect.ExecuteEffects(selectedTargets, delayEffect, displayWhenMiss);
			}
			// The wait is delayEffect plus the durations returned by every ExecuteEffects call.
			// For example, three passes of 0.4s with a 0.2s delay wait 1.4s.
			yield return new WaitForSeconds(delayEffect + totalDurationTime);

			// Every effect raises turn, so a skill with two effects leaves turn at 2 after
			// ProcSkill has reset it to 0.
			turn++;

			battleUnit.tempHp = battleUnit.hp;
			battleUnit.tempHpFlower = battleUnit.hpFlower;
			battleUnit.tempMpFlower = battleUnit.mpFlower;

		}

		public IEnumerator Punched(UnitController attackerUnitController, int damage, DamageType damageType, string effectCode = "ES_A")
		{
			BattleUnit attackerBattleUnit = attackerUnitController.battleUnit;
			if (attackerBattleUnit == null)
				yield break;

			// check hit the critical
			int criticalRate = 0;
			// Criticals are turned off during the tutorial and for damage of 0 or less. A critical
			// replaces damage with the formula's critical damage before the animation shows it.
			bool isCritical = VELNELIX.FORMULA.calc_is_critical_hit(attackerBattleUnit.critical, out criticalRate) == 1? true : false;

			if (!VELNELIX.GAME.isFinishedTutorial) {
				isCritical = false;
			}

			if (damage <= 0) {
				isCritical = false;
			}
			if (isCritical)
			{
				damage = VELNELIX.FORMULA.calc_critical_hit_damage(damage);
			}
			yield return StartCoroutine(unitView.PunchedAction(effectCode, damage, damageType, isCritical, 0f));

			// Each hit adds 1 fever to the defending party, whatever the damage and even in fever
			// mode.
			partyController.AddFever(1);

			// SkillTestMode skipping HP calculation
			if(!VELNELIX.GAME.isSkillTestMode && damage > 0) {
				yield return StartCoroutine(ChangeHealthPoint(-damage));
			}


			// Remove buffs only when the battle unit is dead
			if (battleUnit.isDead)
			{
				battleUnit.ResetBuffs();
				yield return StartCoroutine(unitView.DeadAction());
			}
		}

		public void ProxyHealed(UnitController attackerUnitController, int healPoint, string effectCode = "MS_HH")
		{
			StartCoroutine(Healed(attackerUnitController, healPoint, effectCode));
		}

		public void ProxyChangeHealthPoint(int hp)
		{
			StartCoroutine(ChangeHealthPoint(hp));
		}

		/// <summary>
		/// The heal animation plays first, and then hp is raised by healPoint.
		/// </summary>
		public IEnumerator Healed(UnitController attackerUnitController, int healPoint, string effectCode = "MS_HH")
		{
			BattleUnit attackerBattleUnit = attackerUnitController.battleUnit;
			if (attackerBattleUnit == null)
				yield break;

			yield return StartCoroutine(unitView.HealedAction(effectCode, healPoint));
			yield return StartCoroutine(ChangeHealthPoint(healPoint));
		}

		/// <summary>
		/// A positive value heals and a negative value damages. The sum is stored as it is, and the
		/// health bar is given the new hp with maxHp.
		/// </summary>
		public IEnumerator ChangeHealthPoint(int hp)
		{
			battleUnit.hp += hp;
			yield return StartCoroutine(unitView.HealthBarAction(battleUnit.hp, battleUnit.maxHp));
		}

		// 前に出したエフェクトを消す
		public void StopPreviousEffect()
		{
			if (actionView.currentEffect != null)
			{
				// The effect object is destroyed, but currentEffect still refers to it.
				Destroy(actionView.currentEffect);
			}
		}

		/// <summary>
		/// Hook for subclasses. DeployUnitView calls it last, with the same data.
		/// </summary>
		protected virtual void SetupUnitView(DataUnitBase unitData)
		{

		}


	}
}
