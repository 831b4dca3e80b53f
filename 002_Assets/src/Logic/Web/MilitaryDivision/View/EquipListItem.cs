using UnityEngine;
using System;

namespace MilitaryDivision
{
	public class EquipListItem : MonoBehaviour {

		public UILabel nameLabel;

		public UILabel levelLabel;

		public UILabel effectLabel;

		public UILabel descriptionLabel;

		public EqptImageHandler iconHandler;

		/* 装備中の表示 */
		public GameObject equippedMark;

		public UIButton sellButton;

		public Action<EquipListItem, DataMemberEqptAll.MemberEqptBase> OnSellButtonClicked;

		public Action OnListClicked;

		private DataMemberEqptAll.MemberEqptBase memberEquipment;

		void Awake () {
			UIEventListener.Get (sellButton.gameObject).onClick = OnSellClicked;
		}

		public void Init (DataEquipmentBase.EqptBase eqptBase, DataMemberEqptAll.MemberEqptBase memberEquipment) {
			this.memberEquipment = memberEquipment;

			nameLabel.text = eqptBase.name;
			levelLabel.text = string.Format (StringExtension.Localize ("sc_equipment_eqpt_list_required_level") + " LV.{0}", eqptBase.getLevelRequirement ());
			string effectString = string.Empty;
			if (eqptBase.eqptType == CommTypes.EnumEqptType.Weapon) {
				effectString = string.Format ("ATK +{0}", eqptBase.data.equipment_me.attack_up);
			} else if (eqptBase.eqptType == CommTypes.EnumEqptType.Armor) {
				effectString = string.Format ("DEF +{0}", eqptBase.data.equipment_me.defense_up);
			}
			effectLabel.text = effectString;
			descriptionLabel.text = eqptBase.description;
			iconHandler.SetImage (eqptBase.eqpt_code);

			/* 装備中のものは売却できない */
			bool equipped = memberEquipment.member_unit_id != "0";
			equippedMark.SetActive (equipped);
			sellButton.gameObject.SetActive (!equipped);
		}

		private void OnSellClicked (GameObject go) {
			if (OnSellButtonClicked != null) {
				OnSellButtonClicked (this, memberEquipment);
			}
		}

		void OnClick () {
			if (OnListClicked != null) {
				OnListClicked ();
			}
		}
	}
}
