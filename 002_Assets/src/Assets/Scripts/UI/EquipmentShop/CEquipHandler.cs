/// <summary>
/// CEquipHandler is to handle the difference between friend page and self page
/// </summary>
public abstract class CEquipHandler
{
    public abstract int GetDiamondPrice(DataEquipmentBase.EqptBase item);
    public abstract int GetMoneyPrice(DataEquipmentBase.EqptBase item);
    public abstract void OnBuyEquipSuccess(DataEquipmentBase.EqptBase item);
    /// <summary>
    /// Both subclasses return the lower-cased type name, the equipment code, and either the viewed
    /// friend's ID or null.
    /// </summary>
    public abstract object[] GetRequestParam(DataEquipmentBase.EqptBase item);

    public abstract Constants.ShopType GetShopType(DataEquipmentBase.EqptBase item);

	/// <summary>
	/// Adds one line for each currency whose price from this handler is above zero, so a friend
	/// handler's adjusted price decides it; returns empty when neither is. The bracketed code is an
	/// NGUI color tag.
	/// </summary>
	public virtual string GetCurrentPossession(DataEquipmentBase.EqptBase item)
	{
		string configStr = string.Empty;
		if (GetDiamondPrice(item) > 0)
		{
			configStr += "\n" + StringExtension.Localize("sc_evolution_current_money") + StringExtension.Localize("message_diamond") + " [D5FFA0]" + CommData.MemberMe.item.diamond;
		}
		
		if (GetMoneyPrice(item) > 0)
		{
			configStr += "\n" + StringExtension.Localize("sc_evolution_current_money") + StringExtension.Localize("message_money") + " [D5FFA0]" + CommData.MemberMe.item.money;
		}

		return configStr;
	}

    public virtual void OnSellEquipSuccess(DataEquipmentBase.EqptBase item)
    {
        // Refunds a third of the base purchase price with integer division, whatever the handler:
        // a money price of 100 returns 33, and a diamond price of 2 returns 0.
        CommData.MemberMe.item.money += item.purchase_price.money/3;
        CommData.MemberMe.item.diamond += item.purchase_price.diamond/3;
        CommData.MemberMe.save(null);
    }

    public virtual string GetEquipValue(DataEquipmentBase.EqptBase item)
    {
        if (item.eqptType == CommTypes.EnumEqptType.Weapon)
        {
            return "ATK+" + item.data.equipment_me.attack_up;
        }
        else if (item.eqptType == CommTypes.EnumEqptType.Armor)
        {
            return "DEF+" + item.data.equipment_me.defense_up;
        }
        return string.Empty;
    }
}
