/*
 * Lets the player mark one enemy as the focus target by clicking it. Each click toggles this
 * unit's icon, hides the other icons, and broadcasts "SetFocusTarget" with this controller, or
 * with null when the focus is cleared.
 */
using UnityEngine;

namespace Pelsaza.Battle
{
    public class EnemyUnitController : UnitController
    {
        private EnemyUnitView enemyUnitView;

        public EnemyPatterns.BattleReward reward;

        protected override void SetupUnitView(DataUnitBase unitData)
        {
            // unitView must be an EnemyUnitView. The focus icon's sprite is made fully opaque so
            // it shows when activated.
            enemyUnitView = unitView as EnemyUnitView;
            enemyUnitView.setFocusTargetEvent.onClick = OnUnitClicked;

            var color = enemyUnitView.forcusTargetIcon.GetComponent<SpriteRenderer>().color;

            color.a = 1;

            enemyUnitView.forcusTargetIcon.GetComponent<SpriteRenderer>().color = color;
        }

        private void OnUnitClicked(GameObject go)
        {
            if (this.battleUnit.isDead) return;

            EnemyUnitController controller = null;

            // Clicking while the icon shows clears the focus, and any other click focuses this
            // unit. All icons are hidden first, so at most one shows. Clicks on dead units are
            // ignored.
            bool isActive = enemyUnitView.forcusTargetIcon.activeSelf ? false : true;

            EnemyUnitPartyView enemyPartyView = this.partyController.partyView as EnemyUnitPartyView;
            enemyPartyView.HideAllFocusTargetIcons();

            if (isActive)
            {
                controller = this;
            }

            enemyUnitView.forcusTargetIcon.SetActive(isActive);

            MessageManager.Instance.SendToListeners(
                new ObjectMessage("SetFocusTarget", controller), null);
        }
    }
}
