namespace Velnelix.ServerAccess
{
    using System.Collections;
    using Velnelix.Settings;

    // アクセサリの所持上限を拡張する
    public class APIExtendAccessoryCapacity : APICrystalShop
    {
        public static void CreateRequest(BaseRequest.ExtendSucceededCallback succeededCallback)
        {
            CreateRequest<APIExtendAccessoryCapacity>(succeededCallback);
        }

        protected override IEnumerator sendRequest(params object[] args)
        {
            return base.sendRequest(URL.DIAMOND_SHOP_EXTEND_ITEM_ACCESSORY);
        }

        protected override void succeedCallBack(ResponseData responseData)
        {
            base.succeedCallBack(responseData);
            updateMemberMe(responseData);
        }
    }
}
