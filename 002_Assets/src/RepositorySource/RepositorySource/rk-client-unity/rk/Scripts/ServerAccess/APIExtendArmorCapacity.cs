namespace Velnelix.ServerAccess
{
    using System.Collections;
    using Velnelix.Settings;

    // 防具の所持上限を拡張する
    public class APIExtendArmorCapacity : APICrystalShop
    {
        public static void CreateRequest(BaseRequest.ExtendSucceededCallback succeededCallback)
        {
            CreateRequest<APIExtendArmorCapacity>(succeededCallback);
        }

        protected override IEnumerator sendRequest(params object[] args)
        {
            return base.sendRequest(URL.DIAMOND_SHOP_EXTEND_ITEM_ARMOR);
        }

        protected override void succeedCallBack(ResponseData responseData)
        {
            base.succeedCallBack(responseData);
            updateMemberMe(responseData);
        }
    }
}
