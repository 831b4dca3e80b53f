/*
 * Handles buying from the player's own shop at the listed purchase prices. It sends null where the
 * friend version sends a friend ID, and deducts the listed prices from the local member before
 * saving.
 */
using System;

namespace EquipmentShop
{
public class EquipFromSelf : CEquipHandler
{
    public override int GetDiamondPrice(DataEquipmentBase.EqptBase item)
    {
        return item.purchase_price.diamond;
    }

    public override int GetMoneyPrice(DataEquipmentBase.EqptBase item)
    {
        return item.purchase_price.money;
    }

    public override Constants.ShopType GetShopType (DataEquipmentBase.EqptBase item)
    {
        return (Constants.ShopType)item.eqptType;
    }

    public override object[] GetRequestParam(DataEquipmentBase.EqptBase item)
    {
        return new object[3] { item.getEqptType().ToString().ToLower(), item.eqpt_code, null};
    }

    public override void OnBuyEquipSuccess(DataEquipmentBase.EqptBase item)
    {
        // These are the same values that GetMoneyPrice and GetDiamondPrice return in this class.
        CommData.MemberMe.item.money -= item.purchase_price.money;
        CommData.MemberMe.item.diamond -= item.purchase_price.diamond;
        CommData.MemberMe.save(null);
    }
}
}
