/*
 * Debug panel that runs a single effect, or all the effects of a skill, from a chosen unit against
 * the opposing party. Awake loads the effect and skill data and wires up the buttons. Each test
 * first calls Setup methods, which read the code, attacker and slot from SkillTesterView into
 * shared fields (effect, skillInfo, attackerParty, targetParty, unitController). RunEffect then
 * reads those fields, so the Setup calls must come first. Targets found for one effect are reused
 * by the next effect as long as its scope range does not change.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json;

namespace Pelsaza.Battle
{
	public class SkillTesterController : MonoBehaviour
	{
		public SkillTesterView skillTesterView;
		public PlayerPartyController playerPartyController;
		public EnemyPartyController enemyPartyController;

		string attacker;
		int slot;
		Effect effect;
		DataSkillList.DataSkillInfo skillInfo;
		PartyController attackerParty;
		PartyController targetParty;
		DataEffectList effectList;
		DataSkillList skillList;
		UnitController unitController;
		UnitController[] selectedTargets;
		/// <summary>
		/// lastScope and selectedTargets together form the target cache that RunEffect reads and
		/// updates.
		/// </summary>
		string lastScope;

		void Awake()
		{
			effectList = LocalStorage<DataEffectList>.LoadFromJson ();
			skillList = CommData.SkillList;
			if (skillTesterView != null) {
				// Effect tests start their own coroutines, while skill tests are started as
				// coroutines here.
				skillTesterView.buttonTestEffect.onClick.Add (new EventDelegate (delegate() {
					TestEffect ();
				}));

				skillTesterView.buttonTestAllEffect.onClick.Add (new EventDelegate (delegate() {
					TestAllEffect ();
				}));

				skillTesterView.buttonTestSkill.onClick.Add (new EventDelegate (delegate() {
					StartCoroutine(TestSkill ());
				}));

				skillTesterView.buttonTestAllSkills.onClick.Add (new EventDelegate (delegate() {
					StartCoroutine(TestAllSkills ());
				}));
			}
			// these two buttons for dev only, so deactivate them on release version;
			skillTesterView.buttonTestAllEffect.gameObject.SetActive (false);
			skillTesterView.buttonTestAllSkills.gameObject.SetActive (false);
		}

		void SetupEffect(){
			string effCode = skillTesterView.GetEffectCodeValue ();
			if (effectList.item.ContainsKey(effCode)) {
				effect = effectList.item [effCode];
			} else {
				Debug.LogWarning ("Can not find effect: " + effCode);
				effect = null;
			}
		}

		void SetupSkill(){
			// The same effect-code input field is used as the key for looking up a skill.
			string effCode = skillTesterView.GetEffectCodeValue ();
			if (skillList.item.info.ContainsKey(effCode)) {
				skillInfo = skillList.item.info [effCode];
			}
			else{
				Debug.LogWarning("Can not find skill: " + effCode);
				skillInfo = null;
			}
		}

		void SetupActors(){
			attacker = skillTesterView.GetAttackerValue ().ToLower();
			slot = skillTesterView.GetSlotValue ();
			// The attacker text is compared in lower case and must be "player" or "enemy". Any
			// other text leaves the parties from the previous test in place.
			if (attacker == "player") {
				attackerParty = playerPartyController;
				targetParty = enemyPartyController;
			} else if(attacker == "enemy"){
				attackerParty = enemyPartyController;
				targetParty = playerPartyController;
			}
			// The acting unit is looked up by slot in the attacking party's view.
			unitController = attackerParty.partyView.GetUnitBySlot (slot);
		}

		IEnumerator TestSkill(){
			SetupSkill();
			SetupActors ();
			selectedTargets = null;
			// Resetting the cache makes the first effect of this skill search for targets again.
			lastScope = string.Empty;
			if (skillInfo == null) {
				yield break;
			}
			// Effect codes that have no data are logged and skipped. The others run in order, each
			// waiting for the previous one to finish.
			foreach (string effectCode in skillInfo.effect_codes) {
				if (!effectList.item.ContainsKey (effectCode)) {
					Debug.LogWarning ("Can not find effect data by effect_code: " + effectCode);
				} else {
					effect = effectList.item [effectCode];
					yield return StartCoroutine(RunEffect ());
				}
			}
		}

		IEnumerator TestAllSkills(){
			SetupSkill ();
			SetupActors ();
			foreach (DataSkillList.DataSkillInfo di in skillList.item.info.Values) {
				skillInfo = di;
				yield return StartCoroutine(TestSkill ());
			}
		}

		void TestEffect(){
			// The log is cleared here, so only this effect's output is shown.
			LogController.CleanLog ();
			SetupEffect ();
			SetupActors ();
			if (effect == null) {
				return;
			}
			StartCoroutine(RunEffect ());
		}

		void TestAllEffect(){
			SetupEffect();
			SetupActors();
			StartCoroutine(RunAllEffects());
		}

		IEnumerator RunAllEffects(){
			foreach(Effect eff in effectList.item.Values){
				effect = eff;
				// The attacker's attack animation plays before each effect.
				yield return StartCoroutine (unitController.unitView.AttackAction ());
				yield return StartCoroutine(this.RunEffect());
			}
		}

		IEnumerator RunEffect(){
			EffectDataHandler hd = EffectDataHandlerFactory.Generate (effect);
			LogController.AddLog ("Start running effect: " + effect.effect_code);
			LogController.AddLog ("Test Effect Data: ");
			LogController.AddLog (JsonConvert.SerializeObject (hd));
			// setup bonus skill level
			effect.effectData.CalculateLevelBonus (int.Parse (unitController.battleUnit.skillLevel));
			// Targets are searched again only when the range changes or nothing is cached. For
			// example, two effects in a row with the range "enemy_single" hit the same targets.
			if (effect.effectData.scope[0].range != lastScope || selectedTargets == null) {
				selectedTargets = effect.effectData.scope [0].GetTargets (unitController, attackerParty, targetParty);
			}
			LogController.AddLog ("Searched Targets: " + selectedTargets.Length);
			// focus target = search target
			if (effect.effectData.scope[0].range == "enemy_single" && attackerParty.focusTarget != null && !attackerParty.focusTarget.battleUnit.isDead) {
				selectedTargets = new UnitController[]{ attackerParty.focusTarget };
			}
			// The range is stored so the next call can decide whether to reuse the targets.
			lastScope = effect.effectData.scope[0].range;
			yield return StartCoroutine (unitController.RunEffect (effect, selectedTargets, true));
			yield return new WaitForSeconds (0.5f);
		}
	}
}
