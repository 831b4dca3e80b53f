using UnityEngine;
using System;

namespace MilitaryDivision
{
	public class TabController : MonoBehaviour {

		public UIButton weaponTab;

		public UIButton armorTab;

		public UIButton accessoryTab;

		public Action<CommTypes.EnumEqptType> OnChangeType;

		void Start () {
			UIEventListener.Get (weaponTab.gameObject).onClick = delegate {
				ChangeType (CommTypes.EnumEqptType.Weapon);
			};
			UIEventListener.Get (armorTab.gameObject).onClick = delegate {
				ChangeType (CommTypes.EnumEqptType.Armor);
			};
			UIEventListener.Get (accessoryTab.gameObject).onClick = delegate {
				ChangeType (CommTypes.EnumEqptType.Accessory);
			};

			/* 最初は武器 */
			ChangeType (CommTypes.EnumEqptType.Weapon);
		}

		private void ChangeType (CommTypes.EnumEqptType type) {
			/* 選択中のタブは押せない */
			weaponTab.isEnabled = type != CommTypes.EnumEqptType.Weapon;
			armorTab.isEnabled = type != CommTypes.EnumEqptType.Armor;
			accessoryTab.isEnabled = type != CommTypes.EnumEqptType.Accessory;

			if (OnChangeType != null) {
				OnChangeType (type);
			}
		}
	}
}
