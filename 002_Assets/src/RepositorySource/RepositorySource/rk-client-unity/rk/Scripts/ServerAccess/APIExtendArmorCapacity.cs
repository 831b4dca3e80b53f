namespace Velnelix.ServerAccess
{
    using System.Collections;
    using UnityEngine;
    using Velnelix.Settings;

    // 防具の所持上限を拡張する
    public class APIExtendArmorCapacity : APICrystalShop
    {
        public static void CreateRequest(BaseRequest.ExtendSucceededCallback succeededCallback)
        {
            APIExtendArmorCapacity api = new GameObject("APIExtendArmorCapacity").AddComponent<APIExtendArmorCapacity>();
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
            return base.sendRequest(URL.DIAMOND_SHOP_EXTEND_ITEM_ARMOR);
        }

        protected override void succeedCallBack(ResponseData responseData)
        {
            base.succeedCallBack(responseData);
            updateMemberMe(responseData);
        }
    }
}
