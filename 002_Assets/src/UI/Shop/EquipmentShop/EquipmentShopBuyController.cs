/*
 * Handles a purchase request from the equipment shop. OnBuy picks a friend or self handler from
 * the current profile type, then stops at the first failing check (too few diamonds, too little
 * money, or a full weapon or armor inventory) before asking for confirmation. Confirming starts
 * the buy request. On success the handler is told, the common UI is refreshed, the equipment list
 * is requested again and a success box is shown. itemData and buyHandler carry over from OnBuy to
 * the success callback, so a second OnBuy before completion replaces them.
 */
using UnityEngine;
using EquipmentShop;

namespace EquipmentShop
{
	public class EquipmentShopBuyController : MonoBehaviour
	{
		public	MyEqptStoreBuy 		apiBuyEquip;
		public OverLimitController overLimitController;

		CEquipHandler buyHandler;
		DataEquipmentBase.EqptBase itemData;

		void Awake()
		{
			// The success callback is bound once at wake, so apiBuyEquip must already be assigned.
			apiBuyEquip.OnSuccessCompleted 	 = OnBuyEquipSuccess;
		}

		// 装備の購入リクエスト
		public void OnBuy(DataEquipmentBase.EqptBase selectedEquipment)
		{
			// データの初期化
			itemData = selectedEquipment;

			if( ProfileViewControl.currentProfileType == ProfileViewControl.ProfileType.Friend )
				buyHandler = new EquipFromFriend();
			else
				buyHandler = new EquipFromSelf();
				
			// Check :所持ダイヤがない
			if( CommData.MemberMe.item.diamond < buyHandler.GetDiamondPrice(itemData) )
			{
				this.DisplayNoticeMessage("not_enough_diamond");
				return;
			}
			// Check :所持金がない
			if( CommData.MemberMe.item.money < buyHandler.GetMoneyPrice(itemData) )
			{
				this.DisplayNoticeMessage("not_enough_money");
				return;
			}

			Constants.ShopType shopType = buyHandler.GetShopType(itemData);
			// A full inventory goes to the over-limit flow instead of the confirmation box.
			if( CheckMaxCount( shopType ) )
			{
				overLimitController.Execute(shopType);
				return;
			}

			// 確認メッセージを表示する
			DisplayConfrimMessage();
		}

		// 確認メッセージ
		void DisplayConfrimMessage()
		{
			MessageBox.Confirm confirm = new MessageBox.Confirm();
			confirm.contentLabel 			 = Localization.instance.Get( "sc_present_message_window_lbl_content" ) + buyHandler.GetCurrentPossession(itemData);
			confirm.confirmButtonLabel 		 = Localization.instance.Get( "common_yes" );
			confirm.cancelButtonLabel 		 = Localization.instance.Get( "common_no" );
			confirm.OnConfirmButtonClicked 	 = () => {
				StartCoroutine( apiBuyEquip.request(buyHandler.GetRequestParam(itemData)) );
			};
			confirm.Display();
		}

		// Noticeメッセージを表示する
		void DisplayNoticeMessage(string content)
		{
			MessageBox.Notice notice = new MessageBox.Notice();
			notice.contentLabel = content.Localize();
			notice.duringTime = 1.5f;
			notice.Display();
		}

		// 武器と防具がを超えているか
		bool CheckMaxCount(Constants.ShopType type)
		{
			// Returns true when the owned count is at or above the cap; for example, 50 weapons
			// with a cap of 50 blocks the purchase. Any other shop type never blocks.
			int currentHaveCount = 0;
			switch(type)
			{
				case Constants.ShopType.Armor: // 防具
					currentHaveCount = CommData.memberEqptAll.getEqptCount( CommTypes.EnumEqptType.Armor );
					return currentHaveCount >= CommData.MemberMe.item.max_armor_count;

				case Constants.ShopType.Weapon: // 武器
					currentHaveCount = CommData.memberEqptAll.getEqptCount( CommTypes.EnumEqptType.Weapon );
					return currentHaveCount >= CommData.MemberMe.item.max_weapon_count;
			}

			return false;
		}

		// 購入成功後
		void OnBuyEquipSuccess()
		{
			buyHandler.OnBuyEquipSuccess(itemData);
			MessageManager.Instance.SendToListeners( new ObjectMessage( "CommonUI.UpdateInfo", CommData.MemberMe.item ), null );
			Velnelix.ServerAccess.MemberEquipmentAll.CreateRequest();
			DisplaySuccessMessage();
		}

		// 成功メッセージを表示する
		void DisplaySuccessMessage()
		{
		    MessageBox.OneClick oneClick 	= new MessageBox.OneClick();
			oneClick.confirmButtonLabel 	= Localization.instance.Get( "common_yes" );
			oneClick.contentLabel 			 = "sc_usershop_buyover_tip".Localize() + buyHandler.GetCurrentPossession(itemData);
		    oneClick.Display();
		}

	}
}
