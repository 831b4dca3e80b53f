/*
 * Layout showing an invite. Deploy fills the name and a localized description formatted with that
 * name, then requests the unit icon asynchronously. The callback places the icon at (-200, 20) and
 * keeps it so that OnDespawned can hand it back to the runtime pool.
 */
using UnityEngine;
using System;
namespace MessageBox
{
	public class FriendInviteLayout : MessageLayout {

		public UILabel label_memberName;
		public UILabel label_description;
		[HideInInspector]public string memberName;
		[HideInInspector]public string unitCode;
		[HideInInspector]public string unitLevel;

		private Transform currentIcon = null;

		public override void Deploy (Transform root) {
			base.Deploy (root);
			// 設定訊息窗相關資訊
			this.transform.localPosition = Vector3.zero;
			label_memberName.text = memberName;
			label_description.text = String.Format (StringExtension.Localize ("sc_friend_checksendAsk_message"), memberName);
			// 顯示傭兵圖示 (RuntimePool)
			UnitIconRuntimePool.GetUnitIcon (this.unitCode, this.unitLevel, transform, Vector3.zero, Vector3.one, IconCallBack);
		}

		private void IconCallBack (Transform icon) {
			currentIcon = icon;
			icon.localPosition = new Vector3 (-200f, 20f, 0f);
		}

		/// <summary>
		/// Only an icon whose callback has already run can be returned here.
		/// </summary>
		private void OnDespawned () {
			if (currentIcon != null) {
				UnitIconRuntimePool.DespawnUnitIcon (currentIcon);
				currentIcon = null;
			}
		}
	}
}
