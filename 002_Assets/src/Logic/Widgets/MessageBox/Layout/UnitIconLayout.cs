/*
 * Shows a grid of unit icons above a message label, at most five per row. Deploy requests one icon
 * per unit from the runtime pool. Each callback counts its icon, and once the counts reach the
 * list size the grid is repositioned and CalculatePosition sizes a helper widget and places the
 * grid and label. OnDespawned returns kept icons.
 */
using UnityEngine;
using System.Collections.Generic;
using Convert = System.Convert;

namespace MessageBox
{
	public class UnitIconLayout : MessageLayout {

		#region Variables

		private const int UNIT_IN_ROW = 5;

		public UIGrid iconGrid;
		public Vector3 iconScale;
		public UILabel contentLabel;
		public List<DataUnitList.DataUnitItem> unitDataList;

		private List<Transform> iconTransformList = null;
		private GameObject widgetObject;
		private UIWidget widget;
		private int loadingCount;
		private int completeCount;

		#endregion

		#region Methods

		void Awake() {
			iconTransformList = new List<Transform>();
		}

		void OnSpawned(){
			// A fresh list on each spawn, so units from an earlier use of this pooled layout do
			// not carry over; callers then assign their own list.
			unitDataList = new List<DataUnitList.DataUnitItem>();
		}
		
		void OnDespawned(){
			unitDataList = null;
			foreach(Transform icon in iconTransformList){
				UnitIconRuntimePool.DespawnUnitIcon(icon);
			}

			iconTransformList.Clear();
		}

		public override void Deploy (Transform root)
		{
			base.Deploy (root);
			Vector3 pos = Vector3.zero;
			pos.y += 15f;
			// The layout is raised 15, and 50 more once the units need a second row, e.g. 6 units
			// give y 65.
			if(unitDataList.Count > UNIT_IN_ROW){
				pos.y += 50f;
			}
			this.transform.localPosition = pos;
			
			completeCount = 0;
			loadingCount = 0;
			
			foreach (DataUnitList.DataUnitItem unit in unitDataList) {
				// Copied to a local so that each callback receives its own unit.
				DataUnitList.DataUnitItem unitInCallBack = unit;
				UnitIconRuntimePool.GetUnitIcon (unit.unit_id, unit.unit_level, iconGrid.transform, Vector3.zero, iconScale, (Transform icon)=> {
					this.iconCallBack(icon, unitInCallBack);
				});
			}
		}

		private void iconCallBack(Transform icon, DataUnitList.DataUnitItem unitData){
			UnitIconHandler unitIconHandler = icon.GetComponent<UnitIconHandler> ();
			// An icon without a UnitIconHandler is only counted; it gets no unit data and is not
			// kept for despawning.
			if (unitIconHandler == null) {
				loadingCount ++;
			if (loadingCount + completeCount == unitDataList.Count) {
				iconGrid.Reposition ();
					CalculatePosition ();
				}
				return;
			}
			
			completeCount ++;
			iconTransformList.Add (icon);
			unitIconHandler.UnitData = unitData;
			unitIconHandler.SetSortData("level", unitData);
			if (loadingCount + completeCount == unitDataList.Count) {
				iconGrid.Reposition ();
				CalculatePosition ();
			}
		}

		private void CalculatePosition() {
			if (widget == null) {
				widgetObject = new GameObject ("_widget");
				widgetObject.transform.parent = this.transform;
				widgetObject.transform.localPosition = Vector3.zero;
				widgetObject.transform.localScale = Vector3.one;
				widget = widgetObject.AddComponent<UIWidget> ();
				widget.pivot = UIWidget.Pivot.Top;
			}
			
			int unitCountInRow = unitDataList.Count > UNIT_IN_ROW ? UNIT_IN_ROW : unitDataList.Count;
			// Worked example: with 7 units, 5 sit in a row, so the grid shifts left by 2 cell
			// widths to center. The widget is 5 cells wide and ceil(7/5) = 2 cells tall, and the
			// label sits below by that height.
			float offsetX = iconGrid.cellWidth * ((unitCountInRow - 1) % (float)UNIT_IN_ROW) / 2f;
			float offsetY = 50f;
			float spreadApart = unitCountInRow * iconGrid.cellWidth;
			float spreadApartY = iconGrid.cellHeight * Mathf.CeilToInt (unitDataList.Count / (float)UNIT_IN_ROW);
			
			widget.width = Convert.ToInt32 (spreadApart);
			widget.height = Convert.ToInt32 (spreadApartY);
			iconGrid.transform.localPosition = new Vector3 (-offsetX, offsetY, 0);
			widgetObject.transform.localPosition = new Vector3(0, offsetY + 50, 0);
			contentLabel.transform.localPosition = new Vector3(0, offsetY - spreadApartY, 0);
		}
		#endregion
	}
}
