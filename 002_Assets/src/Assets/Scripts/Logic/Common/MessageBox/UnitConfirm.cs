/*
 * A confirmation window whose layout lists the given units as icons at iconScale, with the window
 * height computed from that layout's bounds instead of the fixed height.
 */
using UnityEngine;
using System.Collections.Generic;
using MessageBox;

namespace MessageBox
{
	public class UnitConfirm : Confirm {
		public List<DataUnitList.DataUnitItem> unitDataList = null;
		
		public Vector3 iconScale = Vector3.one;

		protected override void GenerateDefaultLayout () {
			UnitIconLayout layout = MessageLayoutTool.Generate (ELayout.UnitIcon) as UnitIconLayout;
			layout.contentLabel.text = contentLabel;
			layout.unitDataList = unitDataList;
			layout.iconScale = iconScale;
			this.layout = layout;
		}

		protected override void GenerateWindowSetting () {
			base.GenerateWindowSetting ();
			setting.useNGUIAutoSize = true;
		}
	}
}
