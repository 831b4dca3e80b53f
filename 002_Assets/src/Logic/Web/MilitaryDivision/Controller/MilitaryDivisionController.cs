/*
 * Ties the tab bar to the equipment list. Each tab change rebuilds the list and updates the count
 * tip, and a successful sale updates the tip for the type last chosen.
 */
using UnityEngine;

namespace MilitaryDivision
{
	public class MilitaryDivisionController : MonoBehaviour {

		public TabController tabCtrl;

		public ListController listCtrl;

		public MilitaryDivisionView view;

		private CommTypes.EnumEqptType currentType;

		void Awake(){
			tabCtrl.OnChangeType = OnChangeType;
			listCtrl.OnSellItemSuccess = delegate {
				RefreshCountUI (currentType);
			};
		}

		private void OnChangeType (CommTypes.EnumEqptType type) {
			currentType = type;
			listCtrl.GenerateList (currentType);
			RefreshCountUI (currentType);
		}

		private void RefreshCountUI (CommTypes.EnumEqptType type) {
			/* 設定訊息標題資訊 */
			string localizeKey = string.Empty;

			/* 兵装総数 総数 */
			int prossessCount = 0;

			/* 兵装総数 額 */
			int maxCount = 0;

			switch (type) {
			case CommTypes.EnumEqptType.Weapon:
				localizeKey = "sc_warehouse_weapon_count_tip";
				maxCount = CommData.MemberMe.item.max_weapon_count;
				break;
			case CommTypes.EnumEqptType.Armor:
				localizeKey = "sc_warehouse_armon_count_tip";
				maxCount = CommData.MemberMe.item.max_armor_count;
				break;
			case CommTypes.EnumEqptType.Accessory:
				localizeKey = "sc_warehouse_akusen_count_tip";
				maxCount = CommData.MemberMe.item.max_accessory_count;
				break;
			}
			// The tip reads owned over limit, e.g. 12 owned weapons with a limit of 50 show
			// "12/50"; a type outside the three cases gets an empty key and a limit of 0.
			prossessCount = CommData.memberEqptAll.getEqptCount(type);

			view.SetTip (Localization.instance.Get(localizeKey), string.Format("{0}/{1}", prossessCount.ToString(), maxCount.ToString()));
		}
	}
}
