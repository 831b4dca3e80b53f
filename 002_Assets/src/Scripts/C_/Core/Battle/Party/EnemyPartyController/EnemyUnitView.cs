/*
 * Enemy side of the unit view coroutines: attack, skill cut-in, heal, health bar, death and
 * status. Each coroutine goes through the party controller's actionGenerator and waits fixed
 * delays, so a caller that yields on it waits until the visual finishes. On death the unit hides
 * its focus icon and, if it carries a reward with a rarity, drops a crystal and adds it to the
 * menu view.
 */
using Pelsaza;
using Pelsaza.Battle;

using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Pelsaza.Battle
{
    public class EnemyUnitView : UnitView
    {
        public UIEventListener setFocusTargetEvent;

        public GameObject forcusTargetIcon;

        public DropItemView dropItemView;

        // 攻擊動畫
        public override IEnumerator AttackAction()
        {
            // The 0.5 second wait keeps a yielding caller paused while the attack effect plays.
            this.unitController.partyController.actionGenerator.EnemyAttackEffect(unitSprite.gameObject, new Vector3(2f, 2f, 1f));
            yield return new WaitForSeconds(0.5f);
        }

        // 大絕特招動畫
        public override IEnumerator SkillCutSceneAction()
        {
            this.unitController.partyController.skillCutSceneController.SetCasterSprite(unitSprite.sprite);
            yield return StartCoroutine(
              this.unitController.partyController.skillCutSceneController.StartCutScene(this));
        }

        // 回血動畫
        public override IEnumerator HealedAction(string skillCode, int healPoint)
        {
            AudioCenter.player.PlaySE("bt_heal");
            // The effect anchor is the sprite's grandparent object. The heal number appears 0.3
            // seconds after the effect.
            var slot = unitSprite.transform.parent.parent.gameObject;
            this.unitController.partyController.actionGenerator.GenerateEffect(slot, skillCode, "effect_on_enemy", string.Empty);
            yield return new WaitForSeconds(0.3f);
            // healPoint value must more than 0.
            this.unitController.partyController.actionGenerator.HealText(slot, healPoint, "effect_on_enemy", new Vector3(0, 50, 0));
            yield return new WaitForSeconds(0.1f);
        }

        // Init health point bar action
        public override IEnumerator HealthBarAction(int hp, int hpMax)
        {
            this.unitController.partyController.actionGenerator.HealthPointSliderBar(healthBarHandler.gameObject, hp, hpMax, false);
            yield return new WaitForSeconds(0.2f);

            // Every health bar update sends the tutorial step message until the tutorial is
            // finished.
            if (!(VELNELIX.GAME.isFinishedTutorial))
            {
                MessageManager.Instance.SendToListeners(new ObjectMessage(
                    "TutorialManager.MSG_RunStep",
                    TutorialManager.TutorialSteps.Turn_1_Step_4), null);
            }
        }

        public override IEnumerator DeadAction()
        {
            statusView.ClearStatusIcon();

            yield return new WaitForSeconds(0.3f);

            // The death effect plays on the sprite's parent, and again on a Health Point child
            // found under that same parent.
            this.unitController.partyController.actionGenerator.EnemyDeadEffect(unitSprite.transform.parent.gameObject);

            this.unitController.partyController.actionGenerator.EnemyDeadEffect(unitSprite.transform.parent.Find("Health Point").gameObject);

            yield return new WaitForSeconds(0.1f);
            EnemyUnitController controller = unitController as EnemyUnitController;
            forcusTargetIcon.SetActive(false);
            // A null reward, as left when the pattern has no reward, drops nothing.
            DropItem(controller.reward);
        }

        public override void StatusEffectedAction(string effectCode)
        {
            var slot = unitSprite.transform.parent.parent.gameObject;
            this.unitController.partyController.actionGenerator.GenerateEffect(slot, effectCode, "effect_on_enemy", string.Empty);
        }

        public void HideReward()
        {
            dropItemView.gameObject.SetActive(false);
        }

        private void DropItem(EnemyPatterns.BattleReward reward)
        {
            if (reward == null)
            {
                return;
            }

            // Rarity starts at 1 as an index into crystals, so rarity 2 adds crystals[1]. Rarity 0
            // or less drops nothing. The enemy party's menuView must be set.
            if (reward.rarity > 0)
            {
                dropItemView.SetCrystal(reward.rarity);
                dropItemView.DropItemAction();

                var enemyParty = this.unitController.partyController as EnemyPartyController;
                enemyParty.menuView.AddRewardItem(dropItemView.crystals[reward.rarity - 1]);
            }
        }

        public override void SetReadyForSkillProc(bool isReady)
        {
        }

        private IEnumerator EffectedAction(string skillCode, int damage, bool isCritical)
        {
            var target = unitSprite.transform.parent.parent.gameObject;
            var slot = target;

            if (!string.IsNullOrEmpty(skillCode) && skillCode.Substring(0, 2) == "EP")
            {
                slot = this.unitController.partyController.partyView.partyEffectPosition;
            }

            this.unitController.partyController.actionGenerator.GenerateEffect(slot, skillCode, "effect_on_enemy", string.Empty);
            yield return new WaitForSeconds(0.1f);
            this.AddDamageNumberQueue(target, damage, "effect_on_enemy", new Vector3(0, 50, 0), isCritical, this.damageType);
            yield return new WaitForSeconds(0.1f);
        }
    }
}
