/*
 * Fills one equipment shop row from an equipment record and reports clicks on its buy button. The
 * owner calls apply with the record, which sets the labels and the money and crystal prices, and
 * may hide the buy button depending on whose profile is open. A click on the button passes the
 * stored record to the OnSubmit callback. A zero price hides that currency, and the other price is
 * moved 16 units toward the middle.
 */
using System;
using UnityEngine;

public class EquipmentShopCellHandler : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel levelLabel;
    public UILabel effectLabel;
    public UILabel descriptionLabel;
    public EqptImageHandler iconHandler;

    public UISprite moneyIcon;
    public UILabel moneyPrice;

    public UISprite crystalIcon;
    public UILabel crystalPrice;

    public UIButton submitButton;

    /// <summary>
    /// Gets the record last given to apply, or null if apply has not run yet.
    /// </summary>
    public Action<DataEquipmentBase.EqptBase> OnSubmit;

    private DataEquipmentBase.EqptBase dataEquipment;

    void Awake()
    {
        // Assigns the handler rather than adding it, so it replaces any click handler already set
        // on the button.
        UIEventListener.Get(submitButton.gameObject).onClick = OnSubmitClicked;
    }

    void OnSubmitClicked(GameObject go)
    {
        if (OnSubmit != null)
        {
            OnSubmit(this.dataEquipment);
        }
    }


    public string EquipmentCode
    {
        // Returns an empty string until apply has stored a record.
        get { return dataEquipment == null ? string.Empty : dataEquipment.eqpt_code; }
    }

    public void apply(DataEquipmentBase.EqptBase equipment, long money, int crystal)
    {
        dataEquipment = equipment;

        // Hides the buy button when the open profile is not the player's own and its friend ID is
        // not a known friend.
        if (ProfileViewControl.currentProfileType != ProfileViewControl.ProfileType.Self && !FriendController.IsFriendID(ProfileViewControl.currentFriendID))
        {
            submitButton.gameObject.SetActive(false);
        }
        ApplyLabelInformation(equipment);

        //apply money
        if (equipment.purchase_price.money == 0)
        {
			NGUITools.SetActive(moneyIcon.gameObject, false);
			NGUITools.SetActive(moneyPrice.gameObject, false);
        }
        else
        {
            // 镶嵌装备和装备列表价格不同
            if (ProfileViewControl.currentProfileType == ProfileViewControl.ProfileType.Friend)
            {
                moneyPrice.text = VELNELIX.FORMULA.calc_eqpt_price_friend_shop(equipment.purchase_price.money).ToString();
                
            }
            else
            {
                moneyPrice.text = equipment.purchase_price.money.ToString();
            }
            // With no crystal price, the money row is moved 16 units down, into the space the
            // crystal row would use.
            if (equipment.purchase_price.diamond == 0)
            {
                moneyPrice.transform.localPosition = new Vector3(moneyPrice.transform.localPosition.x, moneyPrice.transform.localPosition.y - 16f, moneyPrice.transform.localPosition.z);
                moneyIcon.transform.localPosition = new Vector3(moneyIcon.transform.localPosition.x, moneyIcon.transform.localPosition.y - 16f, moneyIcon.transform.localPosition.z);
            }
        }

        // Mirrors the money branch. For example, money 0 and diamond 50 hides the money row, shows
        // 50 (or the friend-shop formula's result on a friend's profile), and moves the crystal
        // row up 16 units.
        if (equipment.purchase_price.diamond == 0)
        {
			NGUITools.SetActive(crystalIcon.gameObject, false);
			NGUITools.SetActive(crystalPrice.gameObject, false);
        }
        else
        {
            if (ProfileViewControl.currentProfileType == ProfileViewControl.ProfileType.Friend)
            {
                crystalPrice.text = VELNELIX.FORMULA.calc_eqpt_price_friend_shop(equipment.purchase_price.diamond).ToString();
            }
            else
            {
                crystalPrice.text = equipment.purchase_price.diamond.ToString();
            }
            if (equipment.purchase_price.money == 0)
            {
                crystalPrice.transform.localPosition = new Vector3(crystalPrice.transform.localPosition.x, crystalPrice.transform.localPosition.y + 16f, crystalPrice.transform.localPosition.z);
                crystalIcon.transform.localPosition = new Vector3(crystalIcon.transform.localPosition.x, crystalIcon.transform.localPosition.y + 16f, crystalIcon.transform.localPosition.z);
            }
        }
    }

    private void ApplyLabelInformation(DataEquipmentBase.EqptBase equipment)
    {
        nameLabel.text = equipment.name;
        // Appends " LV." and the required level to the localized prefix, for example a requirement
        // of 5 gives the prefix followed by " LV.5".
        levelLabel.text = string.Format(StringExtension.Localize("sc_equipment_eqpt_list_required_level") + " LV.{0}", equipment.getLevelRequirement());
        string effectString = string.Empty;
        // Only weapons show attack and only armor shows defense; any other type leaves the effect
        // label empty.
        if (equipment.eqptType == CommTypes.EnumEqptType.Weapon)
        {
            effectString = string.Format("ATK +{0}", equipment.data.equipment_me.attack_up);
        }
        else if (equipment.eqptType == CommTypes.EnumEqptType.Armor)
        {
            effectString = string.Format("DEF +{0}", equipment.data.equipment_me.defense_up);
        }

        effectLabel.text = effectString;
        descriptionLabel.text = equipment.description;
    }
}
