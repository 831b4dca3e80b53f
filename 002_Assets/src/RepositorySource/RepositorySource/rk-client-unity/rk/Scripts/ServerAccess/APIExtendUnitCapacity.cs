namespace Velnelix.ServerAccess
{
    using System.Collections;
    using Velnelix.Settings;

    // ユニットの所持上限を拡張する
    public class APIExtendUnitCapacity : APICrystalShop
    {
        public static void CreateRequest(BaseRequest.ExtendSucceededCallback succeededCallback)
        {
            CreateRequest<APIExtendUnitCapacity>(succeededCallback);
        }

        protected override IEnumerator sendRequest(params object[] args)
        {
            return base.sendRequest(URL.DIAMOND_SHOP_EXTEND_ITEM_UNIT);
        }

        protected override void succeedCallBack(ResponseData responseData)
        {
            base.succeedCallBack(responseData);
            updateMemberMe(responseData);
        }
    }
}
