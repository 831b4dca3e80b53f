namespace Velnelix.ServerAccess
{
    using System.Collections;
    using UnityEngine;
    using Velnelix.Settings;

    // PvPチケットを回復する
    public class APIPvpTicketRecover : APICrystalShop
    {
        protected override IEnumerator sendRequest(params object[] args)
        {
            return base.sendRequest(URL.DIAMOND_SHOP_PVP_TICKETS_RECOVER);
        }

        protected override void succeedCallBack(ResponseData responseData)
        {
            base.succeedCallBack(responseData);
            updateMemberMe(responseData);
        }
    }
}
