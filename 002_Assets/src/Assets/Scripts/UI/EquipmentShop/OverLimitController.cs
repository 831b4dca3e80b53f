/*
 * Offers to expand equipment capacity in a confirm dialog and routes the answer. On confirm, the
 * player's diamonds are compared with Setting.PRICE_OF_EXTEND_EQUIPMENT_LIMIT. Too few opens a
 * second dialog leading to the diamond list or the crystal shop scene. Enough buys the expansion
 * that matches the shop type saved by Execute. Cancel changes the scene to the military division.
 */
using System.Collections;
using System.Collections.Generic;
using Mall;
using UnityEngine;

namespace EquipmentShop
{
	public class OverLimitController : MonoBehaviour {

		public UIAtlas CommonAtlas;
		public UIAtlas crystalShopAtlas;

		private string _notice = string.Empty;
		/// <summary>
		/// Saved by Execute because DisplayExtend is called later without arguments.
		/// </summary>
		private Constants.ShopType currentShopType;

		public void Execute(Constants.ShopType shopType)
		{
			currentShopType = shopType;

			MessageBox.AtlasSpriteConfirm confirm = new MessageBox.AtlasSpriteConfirm ();
			confirm.uiAtlas = CommonAtlas;
			confirm.iconName = "dialog_usual";
			confirm.contentLabel = Localization.instance.Get ("Sc_expand_equip_capacity_Content");
			confirm.confirmButtonLabel = Localization.instance.Get ("message_to_expand_equip");
			confirm.cancelButtonLabel = Localization.instance.Get ("message_to_warehouse");

			// The diamond check happens when the dialog is built, not when confirm is pressed.
			if (CommData.MemberMe.item.diamond < Setting.PRICE_OF_EXTEND_EQUIPMENT_LIMIT) {
				confirm.OnConfirmButtonTweenFinished = () => {
					new MessageBox.Confirm {
						titleLabel = Localization.instance.Get ("msg_not_enough_Diamond_Title"),
						contentLabel = Localization.instance.Get ("msg_not_enough_Diamond_Content"),
						confirmButtonLabel = Localization.instance.Get ("Sc_summon_list_btn_notenough"),
						cancelButtonLabel = Localization.instance.Get ("common_no"),
						OnConfirmButtonClicked = delegate() {
							ViewDiamondItemList.ShowDiamondShow(true, null);
						},OnCancelButtonClicked = delegate() {
							MessageManager.Instance.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", "sc_crystal_shop"), null);
						}
					}.Display();
				};
			} else {
				confirm.OnConfirmButtonTweenFinished = DisplayExtend;
			}

			confirm.OnCancelButtonClicked = delegate() {
				MessageManager.Instance.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", "sc_military_division"), null);
			};

			confirm.Display ();
		}

		private void DisplayExtend()
		{
			// Shop types other than Armor and Weapon buy nothing.
			switch (currentShopType)
			{
				case Constants.ShopType.Armor:
					ShoppingMall.Buy(Mall.ShopType.ExtendArmorCapacity, false);
					break;
				case Constants.ShopType.Weapon:
					ShoppingMall.Buy(Mall.ShopType.ExtendWeaponCapacity, false);
					break;
			}
		}
		
		/// <summary>
		/// Shows the notice for 1 second on its first step, then ends.
		/// </summary>
		public IEnumerator ExtendSucceededCallback (ResponseData responseData)
		{
			new MessageBox.Notice{contentLabel = _notice, duringTime = 1f}.Display();
			yield break;
		}
	}	
}
