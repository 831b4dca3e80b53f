/*
 * Observable view of the current member. Six settable stats notify listeners through the Model
 * base, while the stamina cap, current stamina and PvP tickets are computed from the
 * CommData.MemberMe record on each read. The shop element and type are read from the profile once,
 * at construction.
 */
using UnityEngine;

public class MemberMe : Velnelix.Model
{
	
	public DataMemberMe me;
	public DataEquipmentShop shop;
	/// <summary>
	/// These backing fields start at 0 and change only through the setters; the constructor does
	/// not copy them from me.
	/// </summary>
	private int _id;
	private int _level;
	private int _maxCost;
	private long _money;
	private int _diamond;
	private int _coin;
	private LocalStorage<Member.Item> item;
	
	private DataMyProfileShow profile;

	
	public MemberMe (){
		me = CommData.MemberMe;
		profile = CommData.myProfileShow;		
		var shop_element_type = profile.item.member.shop_element_type.ToInt (0);
		var shop_type = (Constants.ShopType)profile.item.member.shop_type.ToInt (0);
		shop = new DataEquipmentShop (
			elementType: shop_element_type, 
			shopType: shop_type
		);
	
	}
	

	
	// singleton
	private static MemberMe _instance = null;
	
	public int id {
		get {
			return _id;
		}
		set {
			SetObservableProperty ("id", ref _id, value);
		}
	}
	
	public int level {
		get {
			return _level;
		}
		set {
			SetObservableProperty ("level", ref _level, value);
		}
	}
	
	public int maxCost {
		get {
			return _maxCost;
		}
		set {
			SetObservableProperty ("maxCost", ref _maxCost, value);
		}
	}
	
	public long money {
		get {
			return _money;
		}
		set {
			SetObservableProperty ("money", ref _money, value);
		}
	}
	
	public int diamond {
		get {
			return _diamond;
		}
		set {
			SetObservableProperty ("diamond", ref _diamond, value);
		}
	}
	
	public int coin {
		get {
			return _coin;
		}
		set {
			SetObservableProperty ("coin", ref _coin, value);
		}
	}

	public int maxStamina {
		get {
			return me.item.max_stamina;
		}
	}
	
	public int currentStamina {
		get {
			// Recomputed on every read from stamina_at and max_stamina, so the value moves with
			// time without any setter call.
			return VELNELIX.FORMULA.getCurrentSt (me.item.stamina_at, me.item.max_stamina);
		}
	}
	
	public int pvpTicketCount {
		get {
			return VELNELIX.FORMULA.getTicketCount (me.item.pvp_at);
		}
	}
	
	public static MemberMe instance {
		get {
			return _instance ?? new MemberMe ();
		}
	}

}
