/*
 * Sets up the enemy party for a wave and picks enemy attack targets. InitPartyUnits copies pattern
 * data into the existing enemy controllers. It then builds the slot layout from the units' size
 * codes before the base view deploys. SetSelectedAttackTargets fills selectedAttackTargets with
 * each living unit's target slots. A skill-ready unit aims through its skill's first scope. Other
 * units roll a target count from a percentage table and take random player slots.
 * RandomAttackTarget and ForceAttackTarget mark the chosen slots on the player party view.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Pelsaza.Battle
{
    public class EnemyPartyController : PartyController
    {
        public const string MSG_EnemyPartySetFocusTarget = "MSG_EnemyPartySetFocusTarget";

        /**
         * Variables.
         */
        List<EnemyPatterns> enemyUnits = new List<EnemyPatterns>();

        public MenuView menuView;

        void Awake()
        {
            // Registration here is paired with removal in OnDestroy for the same gameObject.
            MessageManager.Instance.RegisterListener(new Listener(MSG_EnemyPartySetFocusTarget, gameObject, "SetPartyFocusTarget"));
        }

        void OnDestroy()
        {
            MessageManager.Instance.RemoveListener(MSG_EnemyPartySetFocusTarget, gameObject);
        }

        public void InitPartyUnits(List<EnemyPatterns> eUnits)
        {
            // Builds sizeOrder from each processed pattern's size: sizes 1, 2, 1 give "121", which
            // names the layout prefab. Patterns beyond the number of controllers are dropped.
            this.enemyUnits = eUnits;

            unitsData = new List<DataUnitBase>();
            int i = 0;
            string sizeOrder = string.Empty;
            foreach (EnemyPatterns enemyPattern in this.enemyUnits)
            {
                if (i >= this.unitControllers.Length)
                {
                    break;
                }
                sizeOrder += enemyPattern.unit.size;
                unitsData.Add(enemyPattern.unit);

                // Each slot must hold an EnemyUnitController, or the reward assignment throws.
                // Setting reward to null first keeps a controller from keeping a reward from an
                // earlier call.
                EnemyUnitController enemyController = unitControllers[i] as EnemyUnitController;
                // set reward as null before setting.
                enemyController.reward = null;

                if (enemyPattern.has_reward == 1)
                {
                    enemyController.reward = enemyPattern.reward;
                }
                enemyController.attackTimesProbability = enemyPattern.attack_times_probability;
                enemyController.skillAdditionalTurn = enemyPattern.skill_additional_turn;

                // Setup property of 'isRandomAdditionalTurn' for BattleHelper.CalculateTargetsCount()
                enemyController.isRandomAdditionalTurn = true;
                enemyController.isAutoCastSkill = true;
                enemyController.turn = 0;
                i++;
            }
            // The layout must be deployed before base.DeployPartyView, because
            // DeployEnemyPatternLayout replaces partyView.unitViews.
            this.partyView.partyController = this;
            EnemyUnitPartyView enemyPartyView = this.partyView as EnemyUnitPartyView;
            enemyPartyView.DeployEnemyPatternLayout(sizeOrder);
            base.DeployPartyView(true);
        }

        /// <summary>
        /// The percentages add up in the dictionary's enumeration order against a roll of 0 to 99.
        /// With {"1":"60","2":"40"}, rolls 0 to 59 give 1 target and 60 to 99 give 2. A null table
        /// gives 1, and so does a roll beyond the total of the percentages.
        /// </summary>
        public override int GetAttackTargetsCount(Dictionary<string, string> targetsCountSelectionRule = null)
        {
            if (targetsCountSelectionRule == null) return 1;

            int randomInt = Random.Range(0, 100);
            int targetsCount = 1;
            int ratio = 0;
            foreach (var count2PercentagePair in targetsCountSelectionRule)
            {
                ratio += int.Parse(count2PercentagePair.Value);
                if (randomInt < ratio)
                {
                    targetsCount = int.Parse(count2PercentagePair.Key);
                    break;
                }
            }

            return targetsCount;
        }

        public void RandomAttackTarget(PartyController targetController)
        {
            SetSelectedAttackTargets(targetController);
            PlayerUnitPartyView playerPartyView = (PlayerUnitPartyView)(targetController.partyView);
            foreach (int[] slots in selectedAttackTargets.Values)
            {
                if (slots == null)
                {
                    // It is defending now.
                    continue;
                }
                foreach (int slot in slots)
                {
                    playerPartyView.AddAimTarget(slot);
                }
            }
        }

        /// <summary>
        /// The given dictionary itself becomes the selection. Every entry must have a slot array,
        /// because null arrays are not skipped here.
        /// </summary>
        public void ForceAttackTarget(PartyController targetController, Dictionary<UnitController, int[]> selectedTarget)
        {
            PlayerUnitPartyView playerPartyView = (PlayerUnitPartyView)(targetController.partyView);

            selectedAttackTargets = selectedTarget;
            foreach (int[] slots in selectedAttackTargets.Values)
            {
                foreach (int slot in slots)
                {
                    playerPartyView.AddAimTarget(slot);
                }
            }
        }

        public override void SetSelectedAttackTargets(PartyController targetParty)
        {
            // The selection is rebuilt on every call. Dead units, or units without a BattleUnit,
            // get no entry.
            this.selectedAttackTargets = new Dictionary<UnitController, int[]>();

            foreach (UnitController unitController in this.unitControllers)
            {
                BattleUnit attacker = unitController.battleUnit;

                if (attacker == null || attacker.isDead)
                {
                    continue;
                }

                int[] targets = null;

                if (unitController.IsSkillReady &&
                  attacker.skillEffects != null)
                {
                    List<int> slotList = new List<int>();
                    UnitController[] multipleTargets = null;
                    foreach (Effect effect in attacker.skillEffects)
                    {
                        // Only the first skill effect whose first scope is not self or party
                        // supplies targets. Once multipleTargets is set, later effects are
                        // ignored. If every effect is self or party, targets stays null and the
                        // unit gets no entry.
                        if (effect.effectData.scope[0].range == "self"
                          || effect.effectData.scope[0].range == "party")
                        {
                            continue;
                        }
                        if (multipleTargets == null)
                        {
                            // The skill branch resolves against the targetPartyController field.
                            // The random branch uses the targetParty parameter.
                            multipleTargets = effect.effectData.scope[0].GetTargets(unitController, this, targetPartyController);
                            for (int i = 0; i < multipleTargets.Length; i++)
                            {
                                slotList.Add(multipleTargets[i].unitView.slot);
                            }

                            targets = slotList.ToArray();
                        }
                    }
                }
                else
                {
                    // The target count comes from the unit's attackTimesProbability table, rolled
                    // by GetAttackTargetsCount.
                    targets = targetParty.GetRandomSlots(GetAttackTargetsCount(unitController.attackTimesProbability), true, false);
                    Debug.Log("targets.Length: " + targets.Length);
                }

                if (targets != null)
                {
                    this.selectedAttackTargets.Add(unitController, targets);
                }
            }
        }

        public void HideAllReward()
        {
            // Every unit view must be an EnemyUnitView, or HideReward is called on null.
            foreach (UnitView unitView in this.partyView.unitViews)
            {
                var enemy = unitView as EnemyUnitView;
                enemy.HideReward();
            }
        }
    }
}
