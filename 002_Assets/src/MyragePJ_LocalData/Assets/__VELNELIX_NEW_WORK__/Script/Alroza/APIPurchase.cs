using System.Collections;
using UnityEngine;
using Velnelix.RequestParameter;
using Velnelix.Settings;

namespace Velnelix.ServerAccess {
  /// <summary>
  /// 購入レシートをサーバへ送る(iOS)
  /// </summary>
  public class APIPurchase : BaseRequest {
    public class PurchaseMessage {
      public string transaction_code;
      public string receipt;
    }

    public bool isSucceed;

    protected override IEnumerator sendRequest(params object[] args) {
      isSucceed = false;
      PurchaseMessage message = args[0] as PurchaseMessage;
      WWWForm form;
      if (message != null) {
        form = ParameterTool.ConvertToWWWForm(message);
      } else {
        form = new WWWForm();
        form.AddField("receipt", args[0].ToString());
      }
      initRequest(URL.getPURCHASE_iOS(), form);
      yield return StartCoroutine(wwwRequest());
    }

    protected override void succeedCallBack(ResponseData responseData) {
      isSucceed = true;
    }
  }
}
