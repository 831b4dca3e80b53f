/*
 * Builds the enemy slot layout and handles party-wide enemy visuals. DeployEnemyPatternLayout
 * loads the layout prefab named by the size string and places one size prefab per character. It
 * wires each unit's drop item and health bar, then moves the slots under this transform and drops
 * the layout. Defeat sends a RoundEnd state change, and the focus icons can all be hidden at once.
 */
using Newtonsoft.Json;


using Pelsaza;
using Pelsaza.Battle;

using UnityEngine;

namespace Pelsaza.Battle
{
	public class EnemyUnitPartyView : UnitPartyView
	{
		public Transform rootPatternLayout;

		public override void PartyDefeatedAction()
		{
			MessageManager.Instance.SendToListeners(new ObjectMessage(
				"BattleManager.ChangeState",
				BattleManager.BattleState.RoundEnd), null);
		}

		public void HideAllFocusTargetIcons()
		{
			foreach (UnitView unitView in this.unitViews)
			{
				var enemy = unitView as EnemyUnitView;
				enemy.forcusTargetIcon.SetActive(false);
			}
		}

		public void DeployEnemyPatternLayout(string sizeOrder)
		{
			// A missing layout falls back to "11111". sizeOrder is replaced too, so five size-1
			// units are placed whatever the pattern count.
			GameObject originLayout =
				Resources.Load("Enemy Patterns/" + sizeOrder) as GameObject;
			if (originLayout == null)
			{
				sizeOrder = "11111";
				originLayout = Resources.Load("Enemy Patterns/" + sizeOrder) as GameObject;
			}

			var layoutClone = Instantiate(originLayout) as GameObject;
			layoutClone.transform.parent = this.rootPatternLayout;
			layoutClone.transform.localScale = Vector3.one;

			for (int i = 0; i < sizeOrder.Length; i++)
			{
				var unit = Instantiate(
					Resources.Load("Enemy Patterns/Enemy Sizes/" + sizeOrder[i])
				) as GameObject;
				// Layout slots must be named "1", "2" and so on, each holding "Drop Item" and
				// "Health Point". Each size prefab must have a "Unit Card" child.
				unit.transform.parent = layoutClone.transform.Find((i + 1).ToString());
				unit.transform.localPosition = Vector3.zero;
				unit.transform.localScale = Vector3.one;
				unit.name = "Unit";

				var unitView = unit.GetComponent<EnemyUnitView>();

				unitView.dropItemView = unit.transform.parent
					.Find("Drop Item")
					.GetComponent<DropItemView>();

				// Assignment health bar sprite and script
				GameObject healthBar = unit.transform.parent
					.Find("Health Point").gameObject;
				healthBar.transform.parent = unit.transform.Find("Unit Card");
				healthBar.SetActive(true);
				unitView.healthBarHandler = healthBar.GetComponent<SliderHandler>();
			}

			// The slot count comes from the layout, not from sizeOrder. Every slot must already
			// have a "Unit" child. The count is read before the loop, because moving slots out
			// shrinks childCount while finding them by name still works.
			var count = layoutClone.transform.childCount;
			this.unitViews = new UnitView[count];
			for (int i = 1; i <= count; i++)
			{
				var rootSlot = layoutClone.transform.FindChild(i.ToString());
				this.unitViews[i - 1] = rootSlot.Find("Unit").GetComponent<UnitView>();
				// Use offset to reset cache position.
				var localPosOffset = rootSlot.localPosition;
				// The slot is moved under this transform, and its local position is restored after
				// the move.
				rootSlot.parent = transform;
				rootSlot.localPosition = localPosOffset;
			}

			// Remove cache.
			layoutClone.SetActive(false);
			// The emptied clone is hidden right away, because Destroy takes effect only at the end
			// of the frame.
			Destroy(layoutClone);
		}

		public void ClearEnemies()
		{
			// Destroy is deferred, so enumerating the children while destroying them still visits
			// each one, including the slots moved here by the layout.
			foreach (Transform t in this.transform)
			{
				t.gameObject.SetActive(false);
				Destroy(t.gameObject);
			}
		}
	}
}
