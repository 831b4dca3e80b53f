namespace Velnelix.ServerAccess
{
    using System.Collections;
    using UnityEngine;
    using Velnelix.Settings;

    // フレンドの上限を拡張する
    public class APIExtendFriendCapacity : APICrystalShop
    {
        protected override IEnumerator sendRequest(params object[] args)
        {
            return base.sendRequest(URL.DIAMOND_SHOP_EXTEND_ITEM_FRIEND);
        }

        protected override void succeedCallBack(ResponseData responseData)
        {
            base.succeedCallBack(responseData);
            updateMemberMe(responseData);
        }
    }
}
