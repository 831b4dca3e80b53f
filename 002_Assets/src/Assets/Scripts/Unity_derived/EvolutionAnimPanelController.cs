/*
 * Drives the evolution animation panel from broadcast messages. Some handlers only fill the shared
 * dataSetUnitIcon with the material id list, the evolved unit id and the base unit id, and hdrInit
 * later reads that data to pick the starting animation group and set the unit icons, so the
 * material list must arrive before "EvolutionAnim.Init". A skip click rebroadcasts a fixed group
 * number, the end of the first screen swaps in the evolved unit's large icon, and hiding the panel
 * asks the common UI to show its next content.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 進化演出パネル表示コントローラ
/// </summary>
public class EvolutionAnimPanelController : AnimPanelController 
{
    /// <summary>
    /// Both success sprites must be assigned, or SetSpriteSuccess changes neither of them.
    /// </summary>
    public UISprite spriteSuccess = null;
    public UISprite spriteSuccessLight = null;
    // プレファブ
    public GameObject prefabUnitDetailData = null;	// 所持ユニット詳細ウインドウ
    public GameObject unitDetailDataRoot = null;	// プレファブ生成用ルート
    protected string baseUnitId;
    protected string newUnitId;
    /// <summary>
    /// Sent as a string in "EvolutionAnim.PlayGroupNo" when the skip button is clicked.
    /// </summary>
    public int skipStartGroupNo = 106;   //スキップ時の再生グループ

    /// <summary>
    /// ユニット表示アイコン設定用データセット
    /// </summary>
    protected AnimPanelController.DataSetUnitIcon dataSetUnitIcon = new AnimPanelController.DataSetUnitIcon();

    #region Overrides

    protected override void Awake()
    {
        base.Awake();

        // Builds the unit detail window under its root and hides its "Top Area" child; nothing is
        // hidden if no object comes back or the child is absent.
        GameObject obj = UITools.createPrefab( prefabUnitDetailData, unitDetailDataRoot.transform );
        if(obj != null)
        {
            Transform trans = obj.transform.Find( "Top Area" );
            if(trans != null)
                trans.gameObject.SetActive( false );
        }
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        // The two "Evolution." messages and "EvolutionAnim.UpdateBaseUnitId" only store data in
        // dataSetUnitIcon; the other messages act on the panel.
        msgRegHelper.register( new Listener( "EvolutionAnim.Reset", gameObject, hdrReset ) );
        msgRegHelper.register( new Listener( "EvolutionAnim.Init", gameObject, hdrInit ) );
        msgRegHelper.register( new Listener( "EvolutionAnim.Play", gameObject, hdrPlay ) );
        msgRegHelper.register( new Listener( "EvolutionAnim.Display", gameObject, hdrDisplay ) );
        msgRegHelper.register( new Listener( "EvolutionAnim.OnClickSkip", gameObject, hdrOnClickSkip ) );
        msgRegHelper.register( new Listener( "EvolutionAnim.FirstScreenFinished", gameObject, hdrFirstScreenFinished ) );
        msgRegHelper.register( new Listener( "EvolutionAnim.UpdateBaseUnitId", gameObject, hdrUpdateBaseUnitId ) );
        msgRegHelper.register( new Listener( "Evolution.UpdateRequiredUnits", gameObject, hdrUpdateRequiredUnits ) );
        msgRegHelper.register( new Listener( "Evolution.UpdateBreakUnitDetail", gameObject, hdrUpdateBreakUnitDetail ) );
    }

    #endregion

    /// <summary>
    /// 必要なユニットIDリストを更新
    /// </summary>
    /// <param name="msg"></param>
    private void hdrUpdateRequiredUnits( Message msg )
    {
        ObjectMessage objMsg = (ObjectMessage)msg;
        // Keeps the sender's list itself rather than a copy, so later changes made to that list
        // show up when hdrInit counts it.
        dataSetUnitIcon.listMaterialId = (List<string>)objMsg.obj;
    }

    /// <summary>
    /// 進化詳細画面で確認してるユニット情報でdataSetUnitIconを更新
    /// </summary>
    /// <param name="msg"></param>
    private void hdrUpdateBreakUnitDetail( Message msg )
    {
        ObjectMessage objMsg = (ObjectMessage)msg;
        DataUnitList.DataUnitItem unitObj = (DataUnitList.DataUnitItem)objMsg.obj;
        // Only the unit id of the shown unit is kept; hdrFirstScreenFinished later uses it to
        // choose the large icon.
        dataSetUnitIcon.newId = unitObj.unit_id;
    }

    /// <summary>
    /// 初期化メッセージから
    /// </summary>
    protected override void hdrInit(Message msg)
    {
        // The start group is offset by the material count, so with three materials it is
        // groupNoMaterialBase + 3; listMaterialId must already be set by
        // "Evolution.UpdateRequiredUnits".
        animGroupHandler.initGroupNo = groupNoMaterialBase + dataSetUnitIcon.listMaterialId.Count;
        animGroupHandler.PlayInit();

        // ユニット画像設定
		SetUnitIcon ( dataSetUnitIcon );
        SetSpriteSuccess();
    }

    /// <summary>
    /// 演出再生メッセージから
    /// </summary>
    protected void hdrOnClickSkip(Message msg)
    {
        // The group number is only broadcast here, so whatever listens for
        // "EvolutionAnim.PlayGroupNo" performs the jump.
        MessageManager.Instance.SendToListeners( new Message( "EvolutionAnim.PlayGroupNo", skipStartGroupNo.ToString() ) );
    }

    /// <summary>
    /// １画面目終了を受け取り
    /// </summary>
    protected void hdrFirstScreenFinished(Message msg)
    {
        SetCharaLargeIcon( dataSetUnitIcon.newId );
    }

    /// <summary>
    /// ベースユニットID更新
    /// </summary>
    protected void hdrUpdateBaseUnitId(Message msg)
    {
        dataSetUnitIcon.baseId = msg.MessageValue;
    }

    /// <summary>
    /// 演出パネル表示・非表示設定メッセージから
    /// </summary>
    protected virtual void hdrDisplay(Message msg)
    {
        // bool.Parse accepts only "True" or "False" in any letter case and throws on anything
        // else; a true value does nothing further here.
        bool enable = bool.Parse(msg.MessageValue);

        // エボ演出中
        if(enable == false)
        {
            //Send メッセージで演出終了を送信
            MessageManager.Instance.SendToListeners( new Message( "CommonUI.DisplayNextContent", string.Empty ) );
        }
    }

    protected virtual void SetSpriteSuccess()
    {
        if(spriteSuccess != null && spriteSuccessLight != null)
        {
            // デフォルトの画像名
            string spriteName = "evolution_text";
            string spriteName_L = spriteName;

            // Only the "English" setting changes the name; any other or missing Language value
            // keeps the default name.
            switch( PlayerPrefs.GetString( "Language" ) )
            {
            case "English":
                spriteName_L = "EN_" + spriteName;
                break;
            }

            // テクスチャを変える
            spriteSuccess.spriteName = spriteName_L;
            spriteSuccess.MakePixelPerfect();

            // With English the two names become "EN_evolution_text" and "EN_evolution_text_light";
            // MakePixelPerfect then resizes each sprite to fit its new image.
            spriteSuccessLight.spriteName = spriteName_L + "_light";
            spriteSuccessLight.MakePixelPerfect();
        }
    }
}
