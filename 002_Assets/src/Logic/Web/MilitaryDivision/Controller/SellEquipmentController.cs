using UnityEngine;
using System;

namespace MilitaryDivision
{
	public class SellEquipmentController : MonoBehaviour {

		public Action OnSellSuccess;

		private EquipmentSell apiSell;

		private DataMemberEqptAll.MemberEqptBase sellingEquipment;

		void Awake () {
			apiSell = gameObject.AddComponent<EquipmentSell> ();
			apiSell.OnSuccessed = OnSellSuccessed;
		}

		public void OnSellEquipment (DataMemberEqptAll.MemberEqptBase equipment) {
			MessageBox.Confirm confirmWindow = new MessageBox.Confirm () {
				confirmButtonLabel = Localization.instance.Get ("common_yes"),
				cancelButtonLabel = Localization.instance.Get ("common_no"),
				contentLabel = Localization.instance.Get ("sc_warehouse_sell_confirm"),
				OnConfirmButtonClicked = () => {
					sellingEquipment = equipment;
					StartCoroutine (apiSell.request (equipment.member_equipment_id));
				}
			};
			confirmWindow.Display ();
		}

		private void OnSellSuccessed () {
			/* 売却した装備を所持リストから外す */
			DataMemberEqptAll.Item item = CommData.memberEqptAll.item;
			item.weapon.Remove (sellingEquipment);
			item.armor.Remove (sellingEquipment);
			item.accessory.Remove (sellingEquipment);
			CommData.memberEqptAll.save ();

			/* 売却で増えたお金を反映する */
			new EquipmentShop.EquipFromSelf ().OnSellEquipSuccess (CommData.eqptList.getDataByCode (sellingEquipment.equipment_code));
			MessageManager.Instance.SendToListeners (new ObjectMessage ("CommonUI.UpdateInfo", CommData.MemberMe.item), null);
			sellingEquipment = null;

			if (OnSellSuccess != null) {
				OnSellSuccess ();
			}
		}
	}
}
