/*
 * Wraps the member record loaded from local storage and the shop assignment read from the profile,
 * and exposes read-only member stats that look up me.item on every access.
 */
using UnityEngine;

public class Member : Velnelix.Model
{
	
	public class Item {
		public Item ()
		{
		}
	}
	
	public DataMemberMe me;
	public bool isSyncing = false;
	public DataEquipmentShop shop;
	private LocalStorage<Item> item;
	
	private DataMyProfileShow profile;

	
	public Member (){
		// me comes from local storage while shop comes from CommData's profile, so the two can
		// reflect different sources.
		me = LocalStorage<DataMemberMe>.LoadFromJson ();
		profile = CommData.myProfileShow;		
		var shop_element_type = profile.item.member.shop_element_type.ToInt (0);
		var shop_type = (Constants.ShopType)profile.item.member.shop_type.ToInt (0);
		shop = new DataEquipmentShop (
			elementType: shop_element_type, 
			shopType: shop_type
		);
	
	}
	

	
	// singleton
	private static Member _instance = null;

	private static void Load ()
	{
	}
	
	public long id {
		get {
			return me.item.member_id;
		}
	}
	
	public int level {
		get {
			return me.item.member_level;
		}
	}
	
	public int maxCost {
		get {
		   return me.item.max_cost;
		}
	}
	
	public long money {
		get {
		   return me.item.money;
		}
	}
	
	public int diamond {
		get {
		   return me.item.diamond;
		}
	}
	
	public int coin {
		get {
		   return me.item.coin;
		}
	}

	
	public static Member instance {
		get {
			// While _instance is null, each access constructs a new Member, which reloads the
			// stored JSON and rereads the profile.
			return _instance ?? new Member ();
		}
	}

}
