/*
 * Describes entries for the diamond shop. Each static property builds a fresh ShopItem with
 * localized texts, a price from Setting, a purchase task object from Task and a CheckBuyable
 * check. CheckBuyable returns a NOTICE message with a localized reason when the purchase cannot go
 * ahead, and otherwise an OK message with empty text. Dispose destroys the task object, so each
 * item taken should be disposed once it is no longer shown. AllList offers only stamina recovery
 * and unit capacity extension.
 */
using System;
using UnityEngine;

public class ShopItem : IDisposable
{
	public string itemIconCode;
	public string itemName;
	public string itemDescription;
	public int diamondCost;
	public GameObject buyTask;
	/// <summary>
	/// Being a delegate, it is evaluated each time it is called, not when the item is built.
	/// </summary>
	public Func<Message> CheckBuyable { get; set; }
	public string confirmMessage;
	public string taskSuccessMessage;
	public string taskFaildMessage;
	
	public ShopItem ()
	{
	}
	
	public void Dispose ()
	{
		// Skips Destroy when no task object is attached.
		if (buyTask != null) {
			GameObject.Destroy (buyTask);
		}
	}
	
	public static ShopItem StaminaRecovery {
		get {
			// The closure captures this MemberMe, whose stamina values are recomputed on each
			// read. CheckBuyable therefore reflects stamina at call time, while confirmMessage is
			// fixed when the item is built.
			var me = new MemberMe ();
			return new ShopItem () {
				itemIconCode = "stamina_recover",
				itemName = "crystal_shop_stamina_recovery".Localize (),
				itemDescription = "crystal_shop_stamina_recovery_intro".Localize (),
				diamondCost = Setting.PRICE_OF_RECOVER_STAMINA,
				buyTask = Task.StaminaRecovery,
				taskSuccessMessage = "crystal_shop_stamina_recovery_succeeded_msg".Localize (),
				confirmMessage = string.Format ("crystal_shop_stamina_recovery_confirm_msg".Localize (), Setting.PRICE_OF_RECOVER_STAMINA, me.currentStamina, me.maxStamina),
				CheckBuyable = () => {
					// Only an exact match with the cap blocks the purchase: 50 of 50 gives NOTICE,
					// and 49 of 50 gives OK.
					if (me.maxStamina == me.currentStamina) {
						return new Message (Constants.Message.NOTICE, "crystal_shop_notice_stamina_is_full".Localize ());
					}
					return new Message (Constants.Message.OK, string.Empty);
				}
			};
		}
	}
	
	public static ShopItem PvpTicketRecovery {
		get {
			// Unlike the equipment and friend extensions, the recovery and unit items create a
			// MemberMe because their checks read member state.
			var me = new MemberMe ();
			return new ShopItem () {
				itemIconCode = "pvp_ticket",
				itemName = "crystal_shop_ticket_recovery".Localize (),
				itemDescription = "crystal_shop_ticket_recovery_intro".Localize (),
				diamondCost = Setting.PRICE_OF_RECOVER_PVP_TICKETS,
				buyTask = Task.PvpTicketRecovery,
				taskSuccessMessage = "crystal_shop_ticket_recovery_succeeded_msg".Localize (),
				confirmMessage = string.Format ("crystal_shop_ticket_recovery_confirm_msg".Localize (), Setting.PRICE_OF_RECOVER_PVP_TICKETS),
				CheckBuyable = () => {
					// A count of exactly three is treated as full; any other count returns OK.
					if (me.pvpTicketCount == 3) {
						return new Message (Constants.Message.NOTICE, "crystal_shop_notice_pvp_ticket_is_full".Localize ());
					}
					return new Message (Constants.Message.OK, string.Empty);
				}
			};
		}
	}
	
	public static ShopItem ExtendUnitCapacity {
		get {
			var me = new MemberMe ();
			return new ShopItem () {
				itemIconCode = "unit",
				itemName = "crystal_shop_unit_capacity_extension".Localize (),
				itemDescription = "crystal_shop_unit_capacity_extension_intro".Localize (),
				diamondCost = Setting.PRICE_OF_EXTEND_UNIT_LIMIT,
				buyTask = Task.ExtendUnitCapacity,
				taskSuccessMessage = "crystal_shop_unit_capacity_extension_succeeded_msg".Localize (),
				confirmMessage = string.Format ("crystal_shop_unit_capacity_extension_confirm_msg".Localize (), Setting.PRICE_OF_EXTEND_UNIT_LIMIT),
				CheckBuyable = () => {
					// Compares the stored unit limit against Setting.MAX_UNIT_COUNT, so reaching
					// or passing that ceiling blocks further extension.
					if (me.me.item.max_unit_count >= Setting.MAX_UNIT_COUNT) {
						return new Message (Constants.Message.NOTICE, "crystal_shop_notice_unit_count_is_full".Localize ());
					}
					return new Message (Constants.Message.OK, string.Empty);
				}
			};
		}
	}
	
	public static ShopItem ExtendWeaponCapacity {
		get {
			return new ShopItem () {
				itemIconCode = "ring",
				itemName = "crystal_shop_weapon_capacity_extension".Localize (),
				itemDescription = "crystal_shop_weapon_capacity_extension_intro".Localize (),
				diamondCost = Setting.PRICE_OF_EXTEND_EQUIPMENT_LIMIT,
				buyTask = Task.ExtendWeaponCapacity,
				taskSuccessMessage = "crystal_shop_weapon_capacity_extension_succeeded_msg".Localize (),
				confirmMessage = string.Format ("crystal_shop_weapon_capacity_extension_confirm_msg".Localize (), Setting.PRICE_OF_EXTEND_EQUIPMENT_LIMIT),
				CheckBuyable = () => {
					// Weapon capacity extension has no precondition here and always reports OK.
					return new Message (Constants.Message.OK, string.Empty);
				}
			};
		}
	}
	
	public static ShopItem ExtendArmorCapacity {
		get {
			return new ShopItem () {
				itemIconCode = "necklace",
				itemName = "crystal_shop_armor_capacity_extension".Localize (),
				itemDescription = "crystal_shop_armor_capacity_extension_intro".Localize (),
				diamondCost = Setting.PRICE_OF_EXTEND_EQUIPMENT_LIMIT,
				buyTask = Task.ExtendArmorCapacity,
				taskSuccessMessage = "crystal_shop_armor_capacity_extension_succeeded_msg".Localize (),
				confirmMessage = string.Format ("crystal_shop_armor_capacity_extension_confirm_msg".Localize (), Setting.PRICE_OF_EXTEND_EQUIPMENT_LIMIT),
				CheckBuyable = () => {
					return new Message (Constants.Message.OK, string.Empty);
				}
			};
		}
	}
	
	public static ShopItem ExtendAccessoryCapacity {
		get {
			
			return new ShopItem () {
				itemIconCode = "blacelet",
				itemName = "crystal_shop_accessory_capacity_extension".Localize (),
				itemDescription = "crystal_shop_accessory_capacity_extension_intro".Localize (),
				diamondCost = Setting.PRICE_OF_EXTEND_EQUIPMENT_LIMIT,
				buyTask = Task.ExtendAccessoryCapacity,
				taskSuccessMessage = "crystal_shop_accessory_capacity_extension_succeeded_msg".Localize (),
				confirmMessage = string.Format ("crystal_shop_accessory_capacity_extension_confirm_msg".Localize (), Setting.PRICE_OF_EXTEND_EQUIPMENT_LIMIT),
				CheckBuyable = () => {
					return new Message (Constants.Message.OK, string.Empty);
				}
			};
		}
	}
	
	public static ShopItem ExtendFriendCapacity {
		get {
			// Friend capacity uses the equipment-extension price.
			return new ShopItem () {
				itemIconCode = "friend",
				itemName = "crystal_shop_friend_capacity_extension".Localize (),
				itemDescription = "crystal_shop_friend_capacity_extension_intro".Localize (),
				diamondCost = Setting.PRICE_OF_EXTEND_EQUIPMENT_LIMIT,
				buyTask = Task.ExtendFriendCapacity,
				taskSuccessMessage = "crystal_shop_friend_capacity_extension_succeeded_msg".Localize (),
				confirmMessage = string.Format ("crystal_shop_friend_capacity_extension_confirm_msg".Localize (), Setting.PRICE_OF_EXTEND_EQUIPMENT_LIMIT),
				CheckBuyable = () => {
					return new Message (Constants.Message.OK, string.Empty);
				}
			};
		}
	}
	
	public static System.Collections.Generic.List<ShopItem> AllList {
		get {
			// Builds two new items through the properties above, so each should be disposed when
			// done.
			return new System.Collections.Generic.List<ShopItem> () {
				StaminaRecovery,
				ExtendUnitCapacity
			};
		}
	}
	
	
}
