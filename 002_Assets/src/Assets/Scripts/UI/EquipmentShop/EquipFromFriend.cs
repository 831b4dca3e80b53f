/*
 * Prices, requests and pays for equipment bought in a friend's shop. Both currency prices pass
 * through calc_eqpt_price_friend_shop, and the request carries the viewed friend's ID. A
 * successful buy deducts those adjusted prices from the local member and then saves.
 */
using System;

namespace EquipmentShop
{
public class EquipFromFriend : CEquipHandler
{
    public override int GetDiamondPrice(DataEquipmentBase.EqptBase item)
    {
        return VELNELIX.FORMULA.calc_eqpt_price_friend_shop(item.purchase_price.diamond);
    }

    public override int GetMoneyPrice(DataEquipmentBase.EqptBase item)
    {
        return VELNELIX.FORMULA.calc_eqpt_price_friend_shop(item.purchase_price.money);
    }

    public override Constants.ShopType GetShopType (DataEquipmentBase.EqptBase item)
    {
        // Casts by underlying value, so the two enums must share their numbering.
        return (Constants.ShopType)item.eqptType;
    }

    public override object[] GetRequestParam(DataEquipmentBase.EqptBase item)
    {
        return new object[3] { item.getEqptType().ToString().ToLower(), item.eqpt_code, ProfileViewControl.currentFriendID };
    }

    public override void OnBuyEquipSuccess(DataEquipmentBase.EqptBase item)
    {
        CommData.MemberMe.item.money -= GetMoneyPrice(item);
        CommData.MemberMe.item.diamond -= GetDiamondPrice(item);
        CommData.MemberMe.save(null);
    }
}
}
