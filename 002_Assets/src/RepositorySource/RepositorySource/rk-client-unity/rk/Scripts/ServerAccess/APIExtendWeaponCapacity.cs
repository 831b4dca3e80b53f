namespace Velnelix.ServerAccess
{
    using System.Collections;
    using Velnelix.Settings;

    // 武器の所持上限を拡張する
    public class APIExtendWeaponCapacity : APICrystalShop
    {
        public static void CreateRequest(BaseRequest.ExtendSucceededCallback succeededCallback)
        {
            CreateRequest<APIExtendWeaponCapacity>(succeededCallback);
        }

        protected override IEnumerator sendRequest(params object[] args)
        {
            return base.sendRequest(URL.DIAMOND_SHOP_EXTEND_ITEM_WEAPON);
        }

        protected override void succeedCallBack(ResponseData responseData)
        {
            base.succeedCallBack(responseData);
            updateMemberMe(responseData);
        }
    }
}
