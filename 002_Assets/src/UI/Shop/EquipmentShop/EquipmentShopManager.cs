/*
 * Sets up the equipment shop scene for either the player's own shop or a friend's. Start hides the
 * top UI, shows the connecting dialog and registers scene listeners, then runs Init after one
 * frame. Init builds the sellable list from the member's level and shop, or from the friend
 * profile stored locally, sets the title and hands the list to the list controller. Leaving resets
 * the profile to self unless the exit came through BacktoLast while a friend was being viewed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EquipmentShop
{
	public class EquipmentShopManager : MonoBehaviour
	{
		public	NavigationController	navigation;
		public	EquipmentShopListController	listController;
		
		List<DataEquipmentBase.EqptBase> sellableEquipmentList;
		bool backToFriend;

		System.Collections.IEnumerator Start()
		{
			MessageManager.Instance.SendToListeners( new Message( "CommonUI.DisplayTopUI", "false" ), null );
			MessageManager.Instance.SendToListeners( new Message( "Request.DisplayConnectingDialog", "true" ), null );
			MessageManager.Instance.RegisterListener( new Listener( "Scene.ChangeWithLeaveAnimation", gameObject, "ChangeScene" ) );
			MessageManager.Instance.RegisterListener( new Listener( "CreateUserShop.BacktoLast", gameObject, "BacktoLast" ) );
			yield return null;
			Init();
		}

		void Init()
		{
			sellableEquipmentList 		 = new List<DataEquipmentBase.EqptBase>();

			// The rebuild button shows only for the player's own shop.
			navigation.Deplay(ProfileViewControl.currentProfileType == ProfileViewControl.ProfileType.Self);
			if( ProfileViewControl.currentProfileType == ProfileViewControl.ProfileType.Self ){
				DeploySelf();
			}else if( ProfileViewControl.currentProfileType == ProfileViewControl.ProfileType.Friend ){
				DeployFriend();
			}

			// If the profile type is neither self nor friend, the list stays empty.
			listController.GenerateList(sellableEquipmentList);
		}

		void BacktoLast( Message m )
		{
			if( ProfileViewControl.currentProfileType == ProfileViewControl.ProfileType.Friend )
				backToFriend = true;
			
			MessageManager.Instance.SendToListeners( new Message( "Scene.ChangeLastWithLeaveAnimation", string.Empty ), null );
		}

		void ChangeScene( Message m )
		{ 
			// Set by BacktoLast, this leaves the friend profile type and friend id in place for
			// the screen being returned to.
			if( backToFriend )
				return;
			
			ProfileViewControl.currentProfileType = ProfileViewControl.ProfileType.Self;
			ProfileViewControl.currentFriendID = string.Empty;
		}

		void DeploySelf()
		{
			sellableEquipmentList = Equipment.SellableEquipmentList( Member.instance.level, Member.instance.shop );
			navigation.SetTitle( Member.instance.shop.elementType, Member.instance.shop.shopType );
		}

		void DeployFriend()
		{
			DataFriendProfile myData = LocalStorage<DataFriendProfile>.LoadFromJson();
			
			// Shop and element types are stored as enum names and the level as a numeric string;
			// Enum.Parse and int.Parse throw when they do not match.
			Constants.ShopType 		friendShopType 			= (Constants.ShopType)System.Enum.Parse( typeof( Constants.ShopType ), myData.item.member.shop_type );
			Constants.ElementType 	friendShopElementType 	= (Constants.ElementType)System.Enum.Parse( typeof( Constants.ElementType ), myData.item.member.shop_element_type );
			sellableEquipmentList 	 = Equipment.SellableEquipmentList( int.Parse( myData.item.member.member_level ), new DataEquipmentShop( (int)friendShopElementType, friendShopType ) );
			navigation.SetTitle( friendShopElementType, friendShopType );
		}

	}
}
