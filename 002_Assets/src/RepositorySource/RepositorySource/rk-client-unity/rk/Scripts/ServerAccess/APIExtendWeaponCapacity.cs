namespace Velnelix.ServerAccess
{
    using System.Collections;
    using UnityEngine;
    using Velnelix.Settings;

    // 武器の所持上限を拡張する
    public class APIExtendWeaponCapacity : APICrystalShop
    {
        public static void CreateRequest(BaseRequest.ExtendSucceededCallback succeededCallback)
        {
            APIExtendWeaponCapacity api = new GameObject("APIExtendWeaponCapacity").AddComponent<APIExtendWeaponCapacity>();
            api.extendSucceededCallBack = succeededCallback;
            api.StartCoroutine(api.requestAndDestroy());
        }

        private IEnumerator requestAndDestroy()
        {
            yield return StartCoroutine(request());
            Destroy(gameObject);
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
