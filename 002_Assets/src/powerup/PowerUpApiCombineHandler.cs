/*
 * Sends the unit combine request through a Combine component on a fresh child object. On success
 * it passes on the combined unit with the base unit's skill_evolution_group_code carried over,
 * runs any extra callback the caller set, then destroys that child object; failure runs only the
 * extra callback before the same cleanup. powerUpCtrl must be set, since the success path reads
 * the base unit from it.
 */
using System.Collections;
using Velnelix.ServerAccess;
using UnityEngine;

public class PowerUpApiCombineHandler : MonoBehaviour
{
	public PowerUpController powerUpCtrl = null;
    [HideInInspector]
    public Combine apiCombine = null;
    [HideInInspector]
    public BaseRequest.ExtendSucceededCallback onSuccessCallback = null;
    [HideInInspector]
	public BaseRequest.ExtendSucceededCallback onFailedCallback = null;

	// 強化後のユニット情報
	protected DataUnitList.DataUnitItem unitAfterSynthesized = null;

    /// <summary>
    /// 作成する
    /// </summary>
	public Combine CreateApi()
	{
		// Each call makes a new child GameObject named "ApiCombine", so every request gets its own
		// Combine component.
		return CommTools.GetOrAddComponent<Combine>(new GameObject(){
			name = "ApiCombine",
			transform = { parent = this.gameObject.transform },
		} );
	}

    /// <summary>
    /// サーバーへリクエストを送信
    /// </summary>
    public IEnumerator Request( params object[] args )
    {
        apiCombine = CreateApi();
        // Callbacks are set before the request starts so its reply can reach them.
        apiCombine.extendSucceededCallBack = CallbackSuccess;
        apiCombine.extendFailedCallBack = CallbackFailed;
        apiCombine.runInBackground = true;    // バックグラウンド通信する
		yield return StartCoroutine( apiCombine.request( args ) );
    }

    /// <summary>
	/// unit_strengthening APIリクエスト成功時のコールバック
	/// 
	/// このコールバック内でコールバックを呼び出したら
	/// 通信処理を破棄する
    /// </summary>
	protected IEnumerator CallbackSuccess( ResponseData respData )
	{
		// 合成前のユニット情報を取得
		DataUnitList.DataUnitItem baseUnit = powerUpCtrl.GetBaseUnit();
		// 合成後のユニット情報に
		unitAfterSynthesized = apiCombine.dataItem.item.unit;
		// 合成前に付けてた進化回路情報などをひきつぐ
		unitAfterSynthesized.skill_evolution_group_code = baseUnit.skill_evolution_group_code;
		// 送る
		MessageManager.Send( "UnitPowerUp.UnitAfterSynthesized", unitAfterSynthesized );

        // コールバックがあれば
        if ( onSuccessCallback != null ) {
            // The extra callback runs to completion before cleanup, so apiCombine is still in
            // place while it runs.
            yield return StartCoroutine( onSuccessCallback( respData ) );
        }

        // 通信終了
        OnEndOfRequest();
	}

    /// <summary>
    /// unit_strengthening APIリクエスト失敗時のコールバック
    /// 
    /// このコールバック内でコールバックを呼び出したら
    /// 通信処理を破棄する
    /// </summary>
    protected IEnumerator CallbackFailed(ResponseData respData)
    {
        // コールバックがあれば
        if( onFailedCallback != null )
        {
            yield return StartCoroutine( onFailedCallback( respData ) );
        }
        
        // 通信終了
        OnEndOfRequest();
    }

    #region 通信終了時のメソッド

    /// <summary>
    /// 通信処理の終了
    /// </summary>
    private void OnEndOfRequest()
    {
        // 自身を削除しておく
        Destroy(this.apiCombine.gameObject);
    }

    #endregion
}
