/*
 * Base view for one party's slots. The slots are child objects named by slot number, each holding
 * a "Unit" object whose UnitView points to its controller. Awake turns off every unit view's
 * children and caches the transform that the slot lookups use, so those lookups work only after
 * Awake. Subclasses supply the defeat animation.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Pelsaza.Battle
{
	public abstract class UnitPartyView : MonoBehaviour
	{
		public UnitView[] unitViews;
		public PartyController partyController = null;
		public GameObject partyEffectPosition;
		protected UnitView focusTarget = null;

		private Transform mTrans;

		void Awake()
		{
			DisableUnits();
			DisplayUnitFrame();

			mTrans = transform;
		}

		private void DisableUnits()
		{
			foreach ( UnitView unitView in unitViews)
				unitView.SetUnitActive(false);
		}

		private void DisplayUnitFrame()
		{

		}		

		public UnitController[] GetPartyUnitBySlot()
		{
			UnitController[] unitControllers = new UnitController[unitViews.Length];
			// Slots are numbered from 1, so slot i goes to index i-1.
			for (int i = 1; i <= unitViews.Length; i++)
			{
				unitControllers[i-1] = GetUnitBySlot(i);
			}

			return unitControllers;
		}

		public UnitController GetUnitBySlot(int slot)
		{
			// For slot 3 the path is "3/Unit". A missing slot or Unit object gives null.
			Transform unitTran = mTrans.Find(slot + "/Unit");
			if (unitTran == null)
				return null;

			UnitController unitController = unitTran.GetComponent<UnitView>().unitController;
			return unitController;
		}

		/// <summary>
		/// The result keeps the order of slots, and missing slots become null entries.
		/// </summary>
		public UnitController[] GetUnitBySlot(int[] slots)
		{
			UnitController[] unitControllers = new UnitController[slots.Length];
			for (int i = 0; i < slots.Length; i++)
			{
				unitControllers[i] = GetUnitBySlot(slots[i]);
			}

			return unitControllers;
		}

		public List<UnitView> GetUnitViewBySlot()
		{
			List<UnitView> unitViews = new List<UnitView>();
			for(int i = 1; i <= this.unitViews.Length; i++) {
				// Expects every slot from 1 to unitViews.Length to have a Unit child.
				UnitView unitView = mTrans.Find(i + "/Unit").GetComponent<UnitView>();
				unitViews.Add(unitView);
			}
			return unitViews;
		}

		public abstract void PartyDefeatedAction();

	}
}
