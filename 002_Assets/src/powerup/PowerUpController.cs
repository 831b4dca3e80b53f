using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ユニット合成画面のコントローラ
/// ユニット一覧でベースユニットを選び、素材ユニットを選んで合成する
/// </summary>
public class PowerUpController : PlayerUnitClickHandler
{
    /// <summary>
    /// 画面の状態
    /// </summary>
    public enum State
    {
        UnitList,   // ベースユニット選択
        Detail,     // 素材ユニット選択（合成詳細）
        Anim,       // 合成演出
        Result,     // 合成結果
    }

    // ベースユニット選択中の案内
    public GameObject marqueeSelectBase;
    // 素材ユニット選択中の案内
    public GameObject marqueeSelectMaterial;
    // ユニット一覧のカメラ
    public NEDUIDraggableCamera unitListCamera;
    // ユニット一覧のカメラのスライド
    public TweenPosition tweenUnitListCamera;
    // 経験値詳細部分用カメラのスライド
    public TweenPosition tweenDetailPanelCamera;
    // 合成の通信
    public PowerUpApiCombineHandler apiCombineHandler;
    // 選べる素材ユニットの最大数
    public int maxMaterialCount = 5;

    // 素材ユニット
    [HideInInspector]
    public UnitContainer expUnits;

    protected DataUnitList.DataUnitItem baseUnit = null;
    protected State currentStateType;
    protected PowerUpGameStateBase currentState = null;
    protected PowerUpDetailExpHandler detailExpHandler = new PowerUpDetailExpHandler();
    protected MessageRegisterHelper msgRegHelper;

    #region MonoBehaviour

    protected override void OnAwake()
    {
        base.OnAwake();

        expUnits = new UnitContainer(maxMaterialCount);

        msgRegHelper = new MessageRegisterHelper(Messenger);
        msgRegHelper.register(new Listener("UnitPowerUp.Synthesize", gameObject, OnSynthesize));
        msgRegHelper.register(new Listener("UnitPowerUp.Cancel", gameObject, OnCancel));
        msgRegHelper.register(new Listener("UnitPowerUp.UnitAfterSynthesized", gameObject, OnUnitAfterSynthesized));
        msgRegHelper.register(new Listener("UnitPowerUp.PowerUpAnimFinished", gameObject, OnPowerUpAnimFinished));
        msgRegHelper.register(new Listener("UnitPowerUp.Tap", gameObject, OnTap));

        apiCombineHandler.powerUpCtrl = this;
        apiCombineHandler.onSuccessCallback = OnCombineSuccess;
        apiCombineHandler.onFailedCallback = OnCombineFailed;
    }

    protected override void Start()
    {
        base.Start();
        ChangeState(State.UnitList);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        msgRegHelper.unregisterAll();
    }

    #endregion

    #region State

    /// <summary>
    /// 状態を切り替える
    /// </summary>
    public void ChangeState(State next)
    {
        if (currentState != null)
        {
            currentState.Leaving();
        }

        currentStateType = next;
        currentState = PowerUpGameStateFactory.Generate(next);
        currentState.Init(this);
        currentState.Entering();
        currentState.Entered();
    }

    #endregion

    #region Unit select

    public DataUnitList.DataUnitItem GetBaseUnit()
    {
        return baseUnit;
    }

    protected override IEnumerator unitOnClick()
    {
        DataUnitList.DataUnitItem unit = (DataUnitList.DataUnitItem)clickedUnitDataItem;
        UnitListManager.FetchUnitDetail(
            unit,
            (DataUnitList.DataUnitItem unitDetail) => {
                DataUnitList.DataUnitItem item = CommData.UnitList.unitItems[unitDetail.member_unit_id];
                if (currentStateType == State.UnitList)
                {
                    SelectBaseUnit(item);
                }
                else if (currentStateType == State.Detail)
                {
                    SelectMaterialUnit(item);
                }
            }
        );
        yield break;
    }

    /// <summary>
    /// ベースユニットを選んで素材選択へ
    /// </summary>
    protected void SelectBaseUnit(DataUnitList.DataUnitItem item)
    {
        if (!PowerUpUnitIconStatusHandler.CheckCanBeBaseUnit(item))
        {
            Messenger.SendToListeners(new Message("AudioCenter.PlaySE", "bt_warning"));
            return;
        }

        baseUnit = item;
        expUnits = new UnitContainer(maxMaterialCount);

        Messenger.SendToListeners(new ObjectMessage("UnitList.Selected", baseUnit));
        Messenger.SendToListeners(new ObjectMessage("UnitPowerUp.UnitSelected", baseUnit));

        ChangeState(State.Detail);

        detailExpHandler.refreshSliderGameObjList();
        UpdateExpDetail();
    }

    /// <summary>
    /// 素材ユニットの選択・選択解除
    /// </summary>
    protected void SelectMaterialUnit(DataUnitList.DataUnitItem item)
    {
        if (!PowerUpUnitIconStatusHandler.CheckCanBeMaterial(baseUnit, item))
        {
            Messenger.SendToListeners(new Message("AudioCenter.PlaySE", "bt_warning"));
            return;
        }

        bool isSelected = expUnits.addUniqueUnit(item, true);
        UnitListManager.SetUnitIconStatus(item, isSelected ? BtnUnitIconHandler.UnitIconStatus.SELECTED : BtnUnitIconHandler.UnitIconStatus.AVAILABLE);
        UnitListManager.SetSelectedNumber(expUnits.getUnits());

        UpdateExpDetail();
        UpdateSynthesizeButtonEnable();
    }

    /// <summary>
    /// 素材ユニットで得られる経験値を表示する
    /// </summary>
    protected void UpdateExpDetail()
    {
        long gainUnitExp = 0;
        long gainSkillExp = 0;
        foreach (DataUnitList.DataUnitItem unit in expUnits.getUnits())
        {
            gainUnitExp += VELNELIX.FORMULA.calc_unit_exp_for_base_combine(unit.base_combine_unit_exp, unit.unit_level, unit.rarity);
            if (PowerUpUnitIconStatusHandler.IsSkillMaterial(baseUnit, unit))
            {
                gainSkillExp += unit.base_combine_skill_exp;
            }
        }

        detailExpHandler.UpdateExpUIs(baseUnit, gainUnitExp);
        detailExpHandler.UpdateSkillExpUIs(baseUnit, gainSkillExp);
    }

    /// <summary>
    /// 素材ユニットがある時だけ合成ボタンを押せるようにする
    /// </summary>
    public void UpdateSynthesizeButtonEnable()
    {
        bool isEnabled = baseUnit != null && expUnits.unitCount > 0;
        Messenger.SendToListeners(new Message("UnitPowerUp.UpdateBtnSynthesizeStatus", isEnabled.ToString()));
    }

    /// <summary>
    /// 選択を全て解除する
    /// </summary>
    protected void ClearSelection()
    {
        PowerUpUnitIconStatusHandler.resetUnitIconStatus(expUnits.getUnits());
        baseUnit = null;
        expUnits = new UnitContainer(maxMaterialCount);
        UnitListManager.SetSelectedNumber(expUnits.getUnits());
    }

    #endregion

    #region Message handler

    void OnSynthesize(Message msg)
    {
        if (currentStateType != State.Detail || baseUnit == null || expUnits.unitCount == 0)
        {
            return;
        }

        Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", bool.TrueString));
        StartCoroutine(apiCombineHandler.Request(int.Parse(baseUnit.member_unit_id), expUnits.getUnits()));
    }

    void OnCancel(Message msg)
    {
        if (currentStateType != State.Detail)
        {
            return;
        }

        ClearSelection();
        ChangeState(State.UnitList);
    }

    void OnUnitAfterSynthesized(Message msg)
    {
        DataUnitList.DataUnitItem unit = (DataUnitList.DataUnitItem)((ObjectMessage)msg).obj;
        UnitListManager.UpdateUnitItemData(unit);
        baseUnit = unit;
        Messenger.SendToListeners(new ObjectMessage("UnitList.Selected", unit));
    }

    void OnPowerUpAnimFinished(Message msg)
    {
        if (currentStateType == State.Anim)
        {
            ChangeState(State.Result);
        }
    }

    void OnTap(Message msg)
    {
        if (currentStateType != State.Result)
        {
            return;
        }

        baseUnit = null;
        expUnits = new UnitContainer(maxMaterialCount);
        ChangeState(State.UnitList);
    }

    #endregion

    #region Api callback

    IEnumerator OnCombineSuccess(ResponseData respData)
    {
        DataCombineResult.DataResult result = apiCombineHandler.apiCombine.dataItem.item;
        CommCtrl.memberMe.money = result.money;

        Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", bool.FalseString));
        ChangeState(State.Anim);

        // 素材にしたユニットは一覧から消す
        UnitListManager.RemoveUnit(new List<DataUnitList.DataUnitItem>(expUnits.getUnits()));
        yield break;
    }

    IEnumerator OnCombineFailed(ResponseData respData)
    {
        Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", bool.FalseString));
        yield break;
    }

    #endregion

    #region View

    /// <summary>
    /// ユニット数の表示・非表示
    /// </summary>
    public void ShowUnitCount(bool isShow)
    {
        Messenger.SendToListeners(new Message("UnitList.SetUnitCountActive", isShow.ToString()));
    }

    /// <summary>
    /// タッチ禁止の設定
    /// </summary>
    public void EnableTouchBlocker(bool enable)
    {
        Messenger.SendToListeners(new Message("CommonUI.DisplayScreenBlocker", enable.ToString()));
    }

    /// <summary>
    /// ユニット一覧のカメラのスプリング移動を止める
    /// </summary>
    public void stopUnitListCameraMoving()
    {
        unitListCamera.stopSpringMovement();
    }

    public void slideInCameraForUnitList()
    {
        tweenUnitListCamera.PlayForward();
    }

    public void animUnitListSlideOut()
    {
        tweenUnitListCamera.PlayReverse();
    }

    public void slideInCameraForDetailPanel()
    {
        tweenDetailPanelCamera.PlayForward();
    }

    /// <summary>
    /// 初めて合成画面に来た時は合成のヘルプを表示する
    /// </summary>
    public IEnumerator displayUpgradeHelp()
    {
        yield return null;
        if (!PlayerPrefs.HasKey("First_To_Upgrade"))
        {
            Messenger.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", "sc_tipof_upgrade"));
        }
        PlayerPrefs.SetString("First_To_Upgrade", "true");
    }

    #endregion
}
