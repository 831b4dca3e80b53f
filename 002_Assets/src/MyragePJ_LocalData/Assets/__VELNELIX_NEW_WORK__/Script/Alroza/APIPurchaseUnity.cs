using System.Collections;
using UnityEngine;
using Velnelix.Settings;

namespace Velnelix.ServerAccess {
  /// <summary>
  /// Unity開発用購入(商品IDをサーバへ送る)
  /// </summary>
  public class APIPurchaseUnity : BaseRequest {
    public string msg;

    protected override IEnumerator sendRequest(params object[] args) {
      WWWForm form = new WWWForm();
      form.AddField("product_id", msg);
      initRequest(URL.getPURCHASE_UNITY(), form);
      yield return StartCoroutine(wwwRequest());
    }

    protected override void succeedCallBack(ResponseData responseData) {
    }
  }
}
