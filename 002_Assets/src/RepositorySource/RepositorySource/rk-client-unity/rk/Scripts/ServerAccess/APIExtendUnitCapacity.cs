namespace Velnelix.ServerAccess
{
    using System.Collections;
    using UnityEngine;
    using Velnelix.Settings;

    // ユニットの所持上限を拡張する
    public class APIExtendUnitCapacity : APICrystalShop
    {
        public static void CreateRequest(BaseRequest.ExtendSucceededCallback succeededCallback)
        {
            APIExtendUnitCapacity api = new GameObject("APIExtendUnitCapacity").AddComponent<APIExtendUnitCapacity>();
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
            return base.sendRequest(URL.DIAMOND_SHOP_EXTEND_ITEM_UNIT);
        }

        protected override void succeedCallBack(ResponseData responseData)
        {
            base.succeedCallBack(responseData);
            updateMemberMe(responseData);
        }
    }
}
