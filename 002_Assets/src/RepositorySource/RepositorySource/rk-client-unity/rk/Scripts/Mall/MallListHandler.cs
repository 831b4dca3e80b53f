/*
 * Defines the shop's catalogue entries and the row widget that shows one of them. Commodity has
 * one static property per purchase kind, and each builds a fresh entry with localized text and a
 * price from Setting. The shop screen reads these properties by name. MallListHandler fills its
 * labels and icon from an entry and, on click, asks ShoppingMall to start the purchase for the
 * entry's ShopType.
 */
using UnityEngine;
using PathologicalGames;
using Mall;

namespace Mall
{
    using System;
    using Velnelix.ServerAccess;
    using UnityEngine;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Display and message data for one purchasable action. The purchase classes in Mall take an
    /// entry in OnAwake and read confirmMessage, unableMessage, diamondCost and itemIconCode from
    /// it.
    /// </summary>
    public class Commodity
    {
        public string itemIconCode;
        public string itemName;
        public string itemDescription;
        public ShopType itemType;
        public int diamondCost;
        /// <summary>
        /// Shown when CheckBuyable fails. Only the unit, PVP ticket and stamina entries set it, and
        /// those are the only purchase kinds whose CheckBuyable can return false.
        /// </summary>
        public string unableMessage;
        public string confirmMessage;
        public string taskSuccessMessage;
        public string taskFaildMessage;

        /// <summary>
        /// Each getter builds a new object on every read, so text and price reflect the moment of
        /// access. The property name must equal its ShopType member, because the shop screen finds
        /// it by reflection.
        /// </summary>
        public static Commodity ExtendUnitCapacity
        {
            get
            {
                Commodity item = new Commodity();
                item.itemIconCode = "wepon_deck";
                item.itemName = "crystal_shop_unit_capacity_extension".Localize();          
                item.itemDescription = "crystal_shop_unit_capacity_extension_intro".Localize();
                item.diamondCost = Setting.PRICE_OF_EXTEND_UNIT_LIMIT;
                item.taskSuccessMessage = "crystal_shop_unit_capacity_extension_succeeded_msg".Localize();              
                // The localized template receives the price as {0}.
                item.confirmMessage = string.Format(
                    "crystal_shop_unit_capacity_extension_confirm_msg".Localize(), Setting.PRICE_OF_EXTEND_UNIT_LIMIT);

                item.itemType = ShopType.ExtendUnitCapacity;
                item.unableMessage = "crystal_shop_notice_unit_count_is_full".Localize();
                return item;
            }
        }
        public static Commodity ExtendFriendCapacity
        {
            get
            {
                Commodity item = new Commodity();
                item.itemIconCode = "friend_shop";
                item.itemName = "crystal_shop_friend_capacity_extension".Localize();
                item.itemDescription = "crystal_shop_friend_capacity_extension_intro".Localize();
                item.diamondCost = Setting.PRICE_OF_EXTEND_EQUIPMENT_LIMIT;
                item.taskSuccessMessage = "crystal_shop_friend_capacity_extension_succeeded_msg".Localize();
                item.confirmMessage = string.Format(
                    "crystal_shop_friend_capacity_extension_confirm_msg".Localize(), Setting.PRICE_OF_EXTEND_EQUIPMENT_LIMIT);

                item.itemType = ShopType.ExtendFriendCapacity;
                return item;
            }
        }
        public static Commodity PvpTicketRecovery
        {
            get
            {
                Commodity item = new Commodity();
                item.itemIconCode = "ticket_shop";
                item.itemType = ShopType.PvpTicketRecovery;
                item.itemName = "crystal_shop_ticket_recovery".Localize();
                item.itemDescription = "crystal_shop_ticket_recovery_intro".Localize();
                item.diamondCost = Setting.PRICE_OF_RECOVER_PVP_TICKETS;
                item.taskSuccessMessage = "crystal_shop_ticket_recovery_succeeded_msg".Localize();
                item.confirmMessage = string.Format(
                    "crystal_shop_ticket_recovery_confirm_msg".Localize(), Setting.PRICE_OF_RECOVER_PVP_TICKETS);
                item.unableMessage = "crystal_shop_notice_pvp_ticket_is_full".Localize();
                return item;
            }
        }
        public static Commodity StaminaRecovery
        {
            get
            {
                Commodity item = new Commodity();
                // Stamina values come from a new MemberMe at the time of the read. The confirm
                // template receives price, current stamina and max stamina as {0}, {1} and {2}.
                global::MemberMe memberMe = new global::MemberMe();
                item.itemIconCode = "potion_shop";
                item.itemName = "crystal_shop_stamina_recovery".Localize();
                item.itemType = ShopType.StaminaRecovery;
                item.itemDescription = "crystal_shop_stamina_recovery_intro".Localize();         
                item.diamondCost = Setting.PRICE_OF_RECOVER_STAMINA;
                item.taskSuccessMessage = "crystal_shop_stamina_recovery_succeeded_msg".Localize();
                item.confirmMessage = string.Format(
                    "crystal_shop_stamina_recovery_confirm_msg".Localize(), Setting.PRICE_OF_RECOVER_STAMINA, memberMe.currentStamina, memberMe.maxStamina);
                item.unableMessage = "crystal_shop_notice_stamina_is_full".Localize();
                return item;
            }
        }
        public static Commodity ExtendAccessoryCapacity
        {
            get
            {
                Commodity item = new Commodity();
                item.itemIconCode = "ring_shop";
                item.itemType = ShopType.ExtendAccessoryCapacity;
                item.itemName = "crystal_shop_accessory_capacity_extension".Localize(); ;
                item.itemDescription = "crystal_shop_accessory_capacity_extension_intro".Localize();
                item.diamondCost = Setting.PRICE_OF_EXTEND_EQUIPMENT_LIMIT;
                item.taskSuccessMessage = "crystal_shop_accessory_capacity_extension_succeeded_msg".Localize();
                item.confirmMessage = string.Format(
                    "crystal_shop_accessory_capacity_extension_confirm_msg".Localize(), Setting.PRICE_OF_EXTEND_EQUIPMENT_LIMIT);
                return item;
            }
        }
        public static Commodity ExtendArmorCapacity
        {
            get
            {
                Commodity item = new Commodity();
                item.itemIconCode = "protecter_shop";
                item.itemType = ShopType.ExtendArmorCapacity;
                item.itemName = "crystal_shop_armor_capacity_extension".Localize(); ;
                item.itemDescription = "crystal_shop_armor_capacity_extension_intro".Localize();
                item.diamondCost = Setting.PRICE_OF_EXTEND_EQUIPMENT_LIMIT;
                item.taskSuccessMessage = "crystal_shop_armor_capacity_extension_succeeded_msg".Localize();
                item.confirmMessage = string.Format(
                    "crystal_shop_armor_capacity_extension_confirm_msg".Localize(), Setting.PRICE_OF_EXTEND_EQUIPMENT_LIMIT);
                return item;
            }
        }
        public static Commodity ExtendWeaponCapacity
        {
            get
            {
                Commodity item = new Commodity();
                item.itemIconCode = "wepon_shop";
                item.itemType = ShopType.ExtendWeaponCapacity;
                item.itemName = "crystal_shop_weapon_capacity_extension".Localize(); ;
                item.itemDescription = "crystal_shop_weapon_capacity_extension_intro".Localize();
                item.diamondCost = Setting.PRICE_OF_EXTEND_EQUIPMENT_LIMIT;
                item.taskSuccessMessage = "crystal_shop_weapon_capacity_extension_succeeded_msg".Localize();
                item.confirmMessage = string.Format(
                    "crystal_shop_weapon_capacity_extension_confirm_msg".Localize(), Setting.PRICE_OF_EXTEND_EQUIPMENT_LIMIT);
                return item;
            }
        }
    }

    /// <summary>
    /// Row component for one shop entry; the shop screen calls applyData right after spawning the
    /// row.
    /// </summary>
    public class MallListHandler : MonoBehaviour
    {
        public UISprite icon;
        public UILabel itemName;
        public UILabel itemIntroduce;
        public UILabel diamondCost;
        public DataDiamondShop.Item dataItem;

        public Commodity shopItem;
        private DataMemberMe dataMemberMe;
        /// <summary>
        /// Guards OnClick against repeats; ResetClickAllow clears it one second later.
        /// </summary>
        private bool isClicked = false;

        void Start()
        {
            dataMemberMe = CommData.MemberMe;
        }

        /// <summary>
        /// Copies the entry's icon, text and price into the row's widgets and keeps the entry for
        /// OnClick.
        /// </summary>
        public void applyData(Commodity si)
        {
            shopItem = si;
            setItemIcon(shopItem.itemIconCode);
            setItemName(shopItem.itemName);
            setItemIntroduce(shopItem.itemDescription);
            setItemCost(shopItem.diamondCost);
            setBuyItemButtonEnable(shopItem.diamondCost);
        }

        void setItemIcon(string iconCode)
        {
            // An empty icon code falls back to potion_shop; MakePixelPerfect then sizes the sprite
            // to its source size.
            icon.spriteName = String.IsNullOrEmpty(iconCode) ? "potion_shop" : iconCode;
            icon.MakePixelPerfect();
        }

        void setItemName(string itemName)
        {
            this.itemName.text = itemName;
        }

        void setItemIntroduce(string introduce)
        {
            this.itemIntroduce.text = introduce;
        }

        void setItemCost(int cost)
        {
            this.diamondCost.text = cost.ToString(); 
        }

        void setBuyItemButtonEnable(int diamondCost)
        {
            if (dataMemberMe == null)
                return;
        }

        /// <summary>
        /// Called by NGUI when the row is clicked. A second click within one second is ignored, so
        /// a double tap starts only one purchase.
        /// </summary>
        void OnClick()
        {
            if (!isClicked)
            {
                Invoke("ResetClickAllow", 1);
                isClicked = true;
                // ShoppingMall creates the purchase component whose class name matches this
                // ShopType.
                ShoppingMall.Buy(shopItem.itemType);
            }
        }

        void ResetClickAllow()
        {
            this.isClicked = false;
        }
        
    }
}
