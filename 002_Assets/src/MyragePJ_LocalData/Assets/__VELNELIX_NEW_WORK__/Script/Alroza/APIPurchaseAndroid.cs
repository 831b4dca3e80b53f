using System.Collections;
using UnityEngine;
using Velnelix.Settings;

namespace Velnelix.ServerAccess {
  /// <summary>
  /// 購入レシートをサーバへ送る(Android)
  /// </summary>
  public class APIPurchaseAndroid : BaseRequest {
    public string encodedReceipt;
    public bool isSucceed;

    protected override IEnumerator sendRequest(params object[] args) {
      isSucceed = false;
      WWWForm form = new WWWForm();
      form.AddField("receipt", encodedReceipt);
      initRequest(URL.getPURCHASE_ANDROID(), form);
      yield return StartCoroutine(wwwRequest());
    }

    protected override void succeedCallBack(ResponseData responseData) {
      isSucceed = true;
    }
  }
}
