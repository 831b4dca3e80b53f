/*
 * Runs the unit evolution screen as a message-driven state machine of four views: unit list,
 * evolution detail, animation and result. A unit click puts the unit in a one-slot container and
 * loads the detail panel. switchToEvoPanel then fetches or reuses the evolved unit's data, works
 * out the money left after the cost, and gates the break button. The break button sends the
 * evolution request. Its success callback refreshes the unit data and loads the movie model, whose
 * ready message removes the consumed materials and queues the animation view. Methods only set
 * desiredContentStatus. The view actually changes when CommonUI.DisplayNextContent reaches
 * displayNextContent. Three flags feed updateBtnBreakStatus, which is resent each time one of them
 * changes.
 */
using Velnelix.ServerAccess;
using System.Collections;
using UnityEngine;

public class EvolutionController : PlayerUnitClickHandler
{
    protected enum EvolutionContentStatus
    {
        Unit,
        EvolutionDetail,
        EvolutionAnim,
        EvolutionResult,
    }

    /// <summary>
    /// The view to switch to on the next CommonUI.DisplayNextContent. Handlers set this instead of
    /// switching directly.
    /// </summary>
    protected EvolutionContentStatus desiredContentStatus;
    protected EvolutionContentStatus prevContentStatus;

    protected EvolutionContentStatus _currentContentStatus;
    protected EvolutionContentStatus currentContentStatus
    {
        get
        {
            return _currentContentStatus;
        }
        // Setting the current view also shows or hides the sort navigation button: shown on the
        // unit list, hidden on detail and result. EvolutionAnim sends nothing, so the button keeps
        // whatever state was last sent.
        set
        {
            _currentContentStatus = value;

            switch (_currentContentStatus)
            {
                case EvolutionContentStatus.Unit:
                    Messenger.SendToListeners(new Message("CommonUI.DisplayButtonNavigationSort", "true"));
                    break;
                case EvolutionContentStatus.EvolutionDetail:
                    Messenger.SendToListeners(new Message("CommonUI.DisplayButtonNavigationSort", "false"));
                    break;
                case EvolutionContentStatus.EvolutionResult:
                    Messenger.SendToListeners(new Message("CommonUI.DisplayButtonNavigationSort", "false"));
                    break;
            }
        }
    }

    private const string TEXT_TITLE_CONTENT = "evolution_title_content";
    private const string TEXT_TITLE_RESULT = "evolution_title_result";

    public Evolution apiEvolution;
    public GameObject evoContent;
    public GameObject evoResult;
    public GameObject detailPanel;
    public GameObject marqueeSelectBase;
    public GameObject marqueeSelectMaterial;

    /// <summary>
    /// Capacity given to evoUnit, so only one base unit can be held for evolution at a time.
    /// </summary>
    int maxEvolutionUnitCount = 1;
    UnitContainer evoUnit;
    UnitContainer sozaiUnit;
    GameObject reqUnitsPanel;
    Sprite emptySprite;
    protected MessageRegisterHelper msgRegHelper;

    protected long newMoney;
    protected bool isDetailPanelCreated;
    protected bool isMovieModelCreated;
    protected bool isResultPanelCreated;

    private bool _isMaxLevel;
    /// <summary>
    /// Setting any of these three flags resends the break button state, so the button always
    /// reflects their latest combination.
    /// </summary>
    private bool isMaxLevel
    {
        get { return _isMaxLevel; }
        set
        {
            _isMaxLevel = value;
            updateBtnBreakStatus();
        }
    }

    private bool _isEnoughMoney;
    private bool isEnoughMoney
    {
        get { return _isEnoughMoney; }
        set
        {
            _isEnoughMoney = value;
            updateBtnBreakStatus();
        }
    }

    private bool _isEnoughMaterial;
    private bool isEnoughMaterial
    {
        get { return _isEnoughMaterial; }
        set
        {
            _isEnoughMaterial = value;
            updateBtnBreakStatus();
        }
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        // Listeners go through the helper so that OnDestroy can remove all of them with one
        // unregisterAll call.
        msgRegHelper = new MessageRegisterHelper(Messenger);

        msgRegHelper.register(new Listener("Evolution.Cancel", gameObject, "cancelEvolution"));
        msgRegHelper.register(new Listener("Evolution.Break", gameObject, "unitBreak"));
        msgRegHelper.register(new Listener("CommonUI.DisplayNextContent", gameObject, "displayNextContent"));
        msgRegHelper.register(new Listener("Evolution.UpdateIsEnoughMaterial", gameObject, "msgUpdateIsEnoughMaterial"));
        msgRegHelper.register(new Listener("Evolution.AnimFinished", gameObject, "msgAnimFinished"));

        msgRegHelper.register(new Listener("SubLoading.LoadPrefabFinished", gameObject, onLoadPrefabFinished));
        msgRegHelper.register(new Listener("EvolutionAnim.FirstScreenFinished", gameObject, onAnimFirstScreenFinished));

        msgRegHelper.register(new Listener("Evolution.OnDetailPanelIsReady", gameObject, OnDetailPanelIsReady));
        msgRegHelper.register(new Listener("Evolution.OnMovieModelIsReady", gameObject, OnMovieModelIsReady));

        msgRegHelper.register(new Listener("UnitList.AfterSetupViewport", gameObject, AfterSetUpViewport));
        msgRegHelper.register(new Listener("UnitList.UpdateUnitCount", gameObject, OnUpdateUnitCount));

        // Creates the empty one-unit container before any click can arrive.
        initContainers();
    }

    protected override void Start()
    {
        base.Start();

        marqueeSelectBase.SetActive(true);
        marqueeSelectMaterial.SetActive(false);

        // Assigning through the property, not the field, also sends the sort button's visible
        // state for the unit list.
        currentContentStatus = EvolutionContentStatus.Unit;

        InitApiEvolution();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        msgRegHelper.unregisterAll();
    }

    void initContainers()
    {
        evoUnit = new UnitContainer(maxEvolutionUnitCount);
    }

    void InitApiEvolution()
    {
        // The request's outcome comes back through these callbacks, not through unitBreak's own
        // coroutine.
        apiEvolution.extendSucceededCallBack = OnUnitBreakSuccess;
        apiEvolution.extendFailedCallBack = OnUnitBreakFailed;
        apiEvolution.runInBackground = true;
    }

    protected override IEnumerator unitOnClick()
    {
        // Waits for the base click handling to finish before clickedUnitDataItem is read. A null
        // value means nothing was selected and the click is dropped.
        yield return StartCoroutine(base.unitOnClick());

        if (clickedUnitDataItem == null)
        {
            yield break;
        }
        DataUnitList.DataUnitItem item = (DataUnitList.DataUnitItem)clickedUnitDataItem;
        if (!CheckEvolutionAble(item))
        {
            Debug.Log("this unit is not evolution-able");
            yield break;
        }

        // The detail panel is loaded only when addUnit accepts the unit. The result of a full
        // container is decided inside UnitContainer.
        bool addEvoUnitSuccessed = evoUnit.addUnit(item);
        if (addEvoUnitSuccessed)
        {
            LoadDetailPanelAsync();
        }
    }

    protected override bool CheckIsClickable( DataUnitList.DataUnitItem unitData )
    {
        // Every unit counts as clickable here. Units that cannot evolve are filtered out later in
        // unitOnClick.
        return true;
    }

    public void SetUnitListStatus()
    {
        if (CommData.UnitList == null) return;

        // Sets the icon state for each unit in the list. A unit with no member_unit_id or missing
        // from CachedUnits is marked SELECTED before the evolution check is made.
        foreach (DataUnitList.DataUnitItem unitData in CommData.UnitList.unitItems.Values)
        {
            // 選択済
            if (string.IsNullOrEmpty(unitData.member_unit_id)
                || !CommData.CachedUnits.ContainsKey(unitData.unit_id))
            {
                UnitListManager.SetUnitIconStatus(unitData, BtnUnitIconHandler.UnitIconStatus.SELECTED);
            }
            // 進化可能なら進化可能状態に
            else if (CheckEvolutionAble(unitData))
            {
                UnitListManager.SetUnitIconStatus(unitData, BtnUnitIconHandler.UnitIconStatus.AVAILABLE);
            }
            // 上記以外なら選択禁止
            else
            {
                UnitListManager.SetUnitIconStatus(unitData, BtnUnitIconHandler.UnitIconStatus.SELECTED);
            }
        }
    }

    IEnumerator switchToEvoPanel(DataUnitList.DataUnitItem item)
    {
        // Shows a loading image on the evolved unit's icon, if the detail panel has it, while its
        // data may still be fetched below.
        GameObject unitIconAfterEvo = GameObject.Find("Unit Detail/After/Unit_Icon_Bg_Elem");
        if (unitIconAfterEvo != null)
        {
            UnitIconHandler unitIconHandler = unitIconAfterEvo.GetComponent<UnitIconHandler>();
            StartCoroutine(unitIconHandler.SetLoadingImage());
        }

        Messenger.SendToListeners(new ObjectMessage("Evolution.UnitSelected", item));
        Messenger.SendToListeners(new Message("Evolution.ChangeCurrentLevelLabelColor", (item.unit_level >= item.max_unit_level).ToString()));

        // The evolved unit's data is cached by its evolution_to id. Only the first visit requests
        // it from the server, and the first item of the response is stored.
        if (!CommData.CachedEvoUnits.ContainsKey(item.evolution.evolution_to))
        {
            yield return StartCoroutine(apiShowUnit.request(new object[] { item.evolution.evolution_to }));
            CommData.CachedEvoUnits.Add(item.evolution.evolution_to, apiShowUnit.unitList.items[0]);
        }

        // This is the shared cached object, and the lines after it overwrite its unit_id, skill
        // level, skill_exp and takeover_info with values for the current base unit.
        DataUnitList.DataUnitItem it = CommData.CachedEvoUnits[item.evolution.evolution_to];
        if (CommData.CachedUnits.ContainsKey(item.evolution.evolution_to))
        {
            it.unit_id = CommData.CachedUnits[item.evolution.evolution_to].unit_id;
        }
        // Skill level is recomputed from the base unit's skill experience but with the evolved
        // unit's rarity, because the experience is carried over into the new form.
        it.skill_level = VELNELIX.FORMULA.culc_skill_level_from_exp(item.skill_exp, it.rarity);
        it.skill_exp = item.skill_exp;
        it.takeover_info = item.takeover_info;

        Messenger.SendToListeners(new ObjectMessage("Evolution.UpdateBreakUnitDetail", it));
        UpdateAfterUnitAttributeColor(item, it);
        Messenger.SendToListeners(new ObjectMessage("Evolution.UpdateRequiredUnits", item.evolution.requirement));
        Messenger.SendToListeners(new Message("Evolution.UpdateCurrentMoney", CommCtrl.memberMe.money.ToString()));

        // 残りのお金表示計算
        int totalCost = VELNELIX.FORMULA.calc_money_for_evolution(item.rarity);
        // newMoney can go negative. For example, money 5000 with a cost of 3000 gives 2000 and
        // enough money, while money 1000 gives -2000 and not enough. This value is written back to
        // the player only after a successful request.
        newMoney = CommCtrl.memberMe.money - totalCost;
        isEnoughMoney = newMoney >= 0;

        // 残りのお金表示
        Messenger.SendToListeners(new Message("Evolution.UpdateNewMoney", newMoney.ToString()));
        // 所持金の色表示処理
        Messenger.SendToListeners(new Message("Evolution.SetNewMoneyColor", isEnoughMoney.ToString()));
        // レベル色表示処理
        isMaxLevel = item.unit_level >= item.max_unit_level;
        Messenger.SendToListeners(new Message("Evolution.SetBeforeLevelColor", isMaxLevel.ToString()));
        // 進化ボタン押下完状態処理
        updateBtnBreakStatus();

        // The detail view is only queued here. It becomes visible when the next
        // CommonUI.DisplayNextContent message arrives.
        desiredContentStatus = EvolutionContentStatus.EvolutionDetail;
        hideUnitListPage();
    }

    private void UpdateAfterUnitAttributeColor(DataUnitList.DataUnitItem baseUnit, DataUnitList.DataUnitItem newUnit)
    {
        // Each lookup below is skipped if that label object is not in the scene. The difference
        // passed on is before minus after.
        if (baseUnit == null || newUnit == null)
            return;

        string subpath = "Attribute Panel After";
        GameObject obj = null;

        obj = GameObject.Find(subpath + "/0 Level/1 Label Value");
        if (obj != null)
            this.UpdateLabelCompareColor(obj.GetComponent<UILabel>(), baseUnit.max_unit_level - newUnit.max_unit_level);

        obj = GameObject.Find(subpath + "/1 HP/1 Label Value");
        if (obj != null)
            this.UpdateLabelCompareColor(obj.GetComponent<UILabel>(), baseUnit.max_hp - newUnit.max_hp);

        obj = GameObject.Find(subpath + "/2 ATK/1 Label Value");
        if (obj != null)
            this.UpdateLabelCompareColor(obj.GetComponent<UILabel>(), baseUnit.attack - newUnit.attack);

        obj = GameObject.Find(subpath + "/3 DEF/1 Label Value");
        if (obj != null)
            this.UpdateLabelCompareColor(obj.GetComponent<UILabel>(), baseUnit.defense - newUnit.defense);

        obj = GameObject.Find(subpath + "/4 SPD/1 Label Value");
        if (obj != null)
            this.UpdateLabelCompareColor(obj.GetComponent<UILabel>(), baseUnit.defense - newUnit.defense);

        obj = GameObject.Find(subpath + "/5 COST/1 Label Value");
        if (obj != null)
            this.UpdateLabelCompareColor(obj.GetComponent<UILabel>(), baseUnit.defense - newUnit.defense);
    }

    private void UpdateLabelCompareColor(UILabel uiLabel, int compareResult)
    {
        // set default color : white
        Color labelColor = Color.white;

        if (uiLabel != null)
        {
            // A positive difference means the evolved value is lower than the base, a negative one
            // means it is higher, and zero leaves the label white. For example, HP 1000 before and
            // 1200 after gives -200, so the label gets HIGHER_VALUE.
            if (compareResult > 0)
            {
                labelColor = CommColor.LOWER_VALUE;
            }
            else if (compareResult < 0)
            {
                labelColor = CommColor.HIGHER_VALUE;
            }

            uiLabel.color = labelColor;
        }
    }

    void msgUpdateIsEnoughMaterial(Message msg)
    {
        // The value comes as a bool string such as "True". bool.Parse throws on any other text.
        isEnoughMaterial = bool.Parse(msg.MessageValue);
    }

    void msgAnimFinished(Message msg)
    {
        // Called when the animation reports it is done. Clearing the selection and blanking the
        // detail panel here means the next base unit starts from an empty state. The unit list
        // appears on the next DisplayNextContent.
        desiredContentStatus = EvolutionContentStatus.Unit;
        initContainers();
        resetUnitDetail();
    }

    #region Loading
    protected virtual void onLoadPrefabFinished(Message msg)
    {
        // The message value is the loaded prefab's name, which is also used to find the instance
        // in the scene.
        if (msg.MessageValue == "Evolution Detail Panel")
        {
            evoContent = GameObject.Find(msg.MessageValue);
            if (evoContent != null)
            {
                detailPanel = evoContent.transform.FindChild("Unit Detail").gameObject;
                Transform tsfm = detailPanel.transform;
                SpriteRenderer spreEmptyIcon = tsfm.Find("After/Unit_Icon_Bg_Elem/Icon").GetComponent<SpriteRenderer>();
                // Keeps the detail panel's initial icon sprite so resetUnitDetail can put it back
                // after an evolution or cancel.
                emptySprite = spreEmptyIcon.sprite;
                reqUnitsPanel = evoContent.transform.FindChild("Required Units").gameObject;
                Debug.Log("============");
                Debug.Log(reqUnitsPanel);
            }
        }
        else if (msg.MessageValue == "Evolution Result Panel")
        {
            evoResult = GameObject.Find(msg.MessageValue);
        }
    }

    void onAnimFirstScreenFinished(Message msg)
    {
        Messenger.SendToListeners(new Message("UnitList.Sort", string.Empty));

        // After the first animation screen, the result view is queued and shown at once, without
        // waiting for an outside DisplayNextContent.
        desiredContentStatus = EvolutionContentStatus.EvolutionResult;
        displayNextContent(null);
    }

    void OnDetailPanelIsReady(Message msg)
    {
        // Runs only after the detail panel exists, because switchToEvoPanel looks up objects
        // inside it.
        StartCoroutine(switchToEvoPanel((DataUnitList.DataUnitItem)clickedUnitDataItem));
    }

    void OnMovieModelIsReady(Message msg)
    {
        DataUnitList.DataUnitItem baseUnit = (DataUnitList.DataUnitItem)clickedUnitDataItem;
        // newUnit comes from the evolution response, so this handler depends on OnUnitBreakSuccess
        // having run first.
        DataUnitList.DataUnitItem newUnit = apiEvolution.dataItem.item.unit;

        Messenger.SendToListeners(new Message("CommonUI.DisplayButtonBackToDeck", "false"));
        Messenger.SendToListeners(new Message("CommonUI.DisplayButtonUnitList", "false"));
        Messenger.SendToListeners(new Message("CommonUI.DisplayButtonNavigationSort", "false"));

        // The materials named in the base unit's requirement have been consumed by the evolution,
        // so they are removed from the unit list.
        UnitListManager.RemoveByUnitIDs(baseUnit.evolution.requirement);

        Messenger.SendToListeners(new ObjectMessage("Evolution.UpdateRequiredUnits", baseUnit.evolution.requirement));
        Messenger.SendToListeners(new ObjectMessage("Evolution.UpdateBreakUnitDetail", newUnit));
        Messenger.SendToListeners(new Message("EvolutionAnim.UpdateBaseUnitId", baseUnit.unit_id));
        Messenger.SendToListeners(new ObjectMessage("UnitList.Selected", newUnit));

        // ユニット装備値加算表示用に装備値加算量を更新
        newUnit.CalculateTotalEquipmentValue(true);
        Messenger.SendToListeners(new ObjectMessage("UnitList.SetEqptAddValue", newUnit));

        updateBtnBreakStatus();

        Messenger.SendToListeners(new Message("UnitList.Sort", string.Empty));
        // Queues the animation view and closes the detail panel and the connecting dialog. The
        // switch itself happens on the next DisplayNextContent.
        desiredContentStatus = EvolutionContentStatus.EvolutionAnim;

        Messenger.SendToListeners(new Message("Evolution.DisplayEvolutionPanel", bool.FalseString));
        Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", bool.FalseString));
    }

    void AfterSetUpViewport(Message msg)
    {
        SetUnitListStatus();
    }

    void OnUpdateUnitCount(Message msg)
    {
        SetUnitListStatus();
    }
    #endregion

    #region Content
    protected virtual void displayNextContent(Message m)
    {
        // Returns early when the view has not changed, so repeated DisplayNextContent messages do
        // not rerun a display method.
        if (desiredContentStatus == currentContentStatus)
            return;

        switch (desiredContentStatus)
        {
            case EvolutionContentStatus.Unit:
                displayUnitListPage();
                break;
            case EvolutionContentStatus.EvolutionDetail:
                displayEvoContent(true);
                break;
            case EvolutionContentStatus.EvolutionAnim:
                displayAnimPanel();
                break;
            case EvolutionContentStatus.EvolutionResult:
                displayEvoResult(true);
                break;
        }

        // The current status is updated only after the display method has run, and the setter then
        // sends the sort button state for the new view.
        currentContentStatus = desiredContentStatus;
    }

    protected virtual void displayUnitListPage()
    {
        marqueeSelectBase.SetActive(true);
        marqueeSelectMaterial.SetActive(false);

        Messenger.SendToListeners(new Message("CommonUI.DragCameraScrollToTop", string.Empty));
        Messenger.SendToListeners(new Message("CommonUI.UpdateContentName", Localization.instance.Get(TEXT_TITLE_CONTENT)));
        Messenger.SendToListeners(new Message("UnitList.DisplayList", "true"));
        Messenger.SendToListeners(new Message("Scene.TopCommonUIActive", "false"));
        Messenger.SendToListeners(new Message("CommonUI.NaviBarMoveToTop", "true"));
        Messenger.SendToListeners(new Message("CommonUI.DisplayButtonBackToDeck", "true"));
        // Brings back the two placeholder screens that displayAnimPanel sends out.
        ScreenInOutController.SendScreenInMessage("ID_PLACE_HOLDER_1");
        ScreenInOutController.SendScreenInMessage("ID_PLACE_HOLDER_2");
        Messenger.SendToListeners(new Message("Evolution.ClearRequiredUnits", string.Empty));
        Messenger.SendToListeners(new Message("UnitList.SetUnitCountActive", "true"));
        Messenger.SendToListeners(new Message("CommonUI.DisplayTopUI", "false"));
        Messenger.SendToListeners(new Message("Scene.BottomCommonUIActive", "true"));
        Messenger.SendToListeners(new Message("CommonUI.UpdateMoney", CommCtrl.memberMe.money.ToString()));
        SetUnitListStatus();
    }

    protected virtual void hideUnitListPage()
    {
        marqueeSelectBase.SetActive(false);
        marqueeSelectMaterial.SetActive(false);

        Messenger.SendToListeners(new Message("UnitList.DisplayList", "false"));
        Messenger.SendToListeners(new Message("CommonUI.DisplayButtonBackToDeck", "false"));
    }

    protected virtual void displayEvoContent(bool enable)
    {
        string enableStr = enable.ToString();

        marqueeSelectBase.SetActive(!enable);
        marqueeSelectMaterial.SetActive(enable);

        // evoContent must already be set by onLoadPrefabFinished. It is reactivated here if an
        // earlier step turned it off.
        if (!evoContent.activeSelf)
            evoContent.SetActive(true);

        Messenger.SendToListeners(new Message("CommonUI.UpdateContentName", Localization.instance.Get(TEXT_TITLE_CONTENT)));
        Messenger.SendToListeners(new Message("Evolution.DisplayEvolutionPanel", enableStr));
        Messenger.SendToListeners(new Message("CommonUI.NaviBarMoveToTop", enableStr));
        Messenger.SendToListeners(new Message("CommonUI.DisplayButtonUnitList", enableStr));
    }

    protected virtual void displayAnimPanel()
    {
        marqueeSelectBase.SetActive(false);
        marqueeSelectMaterial.SetActive(false);

        ScreenInOutController.SendScreenOutMessage("ID_PLACE_HOLDER_1");
        ScreenInOutController.SendScreenOutMessage("ID_PLACE_HOLDER_2");
        // Evolution.StartAnimPanel reaches EvolutionHandler.resultStart, which runs the animation
        // object and its tap flow.
        Messenger.SendToListeners(new Message("Evolution.StartAnimPanel", string.Empty));
        Messenger.SendToListeners(new Message("EvolutionAnim.Reset", string.Empty));
        Messenger.SendToListeners(new Message("EvolutionAnim.Init", string.Empty));
        Messenger.SendToListeners(new Message("EvolutionAnim.Play", string.Empty));

    }

    protected virtual void hideAnimPanel()
    {
        Messenger.SendToListeners(new Message("Evolution.DisplayAnimPanel", "false"));
    }

    protected virtual void displayEvoResult(bool isDisplay)
    {
        marqueeSelectBase.SetActive(false);
        marqueeSelectMaterial.SetActive(false);

        // The result panel may not be loaded yet, so it is only activated when found. The messages
        // below are sent either way.
        if (evoResult != null && !evoResult.activeSelf)
            evoResult.SetActive(true);

        Messenger.SendToListeners(new Message("CommonUI.UpdateContentName", Localization.instance.Get(TEXT_TITLE_RESULT)));
        Messenger.SendToListeners(new Message("Evolution.ShowResult", isDisplay.ToString()));
        Messenger.SendToListeners(new Message("EvolutionAnim.Display", isDisplay.ToString()));
    }

    protected virtual IEnumerator unitBreak(Message m)
    {
        // The connecting dialog stays up until OnMovieModelIsReady or OnUnitBreakFailed closes it.
        Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", bool.TrueString));

        DataUnitList.DataUnitItem clickedItem = (DataUnitList.DataUnitItem)clickedUnitDataItem;

        // Sends the base unit's member_unit_id. The response is handled by the success or failure
        // callback set in InitApiEvolution.
        yield return StartCoroutine(apiEvolution.request(new object[] { clickedItem.member_unit_id }));
    }

    IEnumerator OnUnitBreakSuccess(ResponseData respData)
    {
        DataUnitList.DataUnitItem baseUnit = (DataUnitList.DataUnitItem)clickedUnitDataItem;
        DataUnitList.DataUnitItem newUnit = apiEvolution.dataItem.item.unit;
        // The number of consumed materials is stored on the new unit. material_count is the field
        // EvolutionHandler.setUnit uses to decide how many material slots to show.
        newUnit.material_count = baseUnit.evolution.requirement.Count;

        //  get new unit detail info
        UnitListManager.UpdateUnitItemData(newUnit);
        // The order matters: the list entry is updated, then its data is refetched and its detail
        // filled in, then the movie model is loaded, since OnMovieModelIsReady reads the new unit.
        yield return StartCoroutine(UnitListManager.RequestUnitList(new object[] { newUnit.member_unit_id }));
        yield return StartCoroutine(UnitListManager.FetchUnitDetail(newUnit));

        LoadMovieModelAsync();

        // The money worked out in switchToEvoPanel is applied only here, after the server has
        // accepted the evolution.
        CommCtrl.memberMe.money = newMoney;
    }

    IEnumerator OnUnitBreakFailed(ResponseData respData)
    {
        // On failure, only the connecting dialog is closed. The view, the selection and the money
        // stay as they were.
        Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", false.ToString()));

        yield return new WaitForSeconds(0);
    }

    void cancelEvolution(Message m)
    {
        // Queues the unit list and clears the selection. The UI messages below depend on which
        // view was showing when the cancel came.
        desiredContentStatus = EvolutionContentStatus.Unit;
        initContainers();
        resetUnitDetail();

        if (currentContentStatus == EvolutionContentStatus.EvolutionDetail)
        {
            Messenger.SendToListeners(new Message("Evolution.DisplayEvolutionPanel", "false"));
            Messenger.SendToListeners(new Message("CommonUI.DisplayButtonBackToDeck", "true"));
            Messenger.SendToListeners(new Message("CommonUI.DisplayButtonUnitList", "false"));
            Messenger.SendToListeners(new Message("CommonUI.DisplayButtonNavigationSort", "true"));
        }

        if (currentContentStatus == EvolutionContentStatus.EvolutionResult)
        {
            Messenger.SendToListeners(new Message("CommonUI.DisplayButtonBackToDeck", "true"));
            Messenger.SendToListeners(new Message("CommonUI.DisplayButtonUnitList", "false"));
            Messenger.SendToListeners(new Message("CommonUI.DisplayButtonNavigationSort", "true"));
            displayEvoResult(false);
        }
    }

    protected virtual void resetUnitDetail()
    {
        // Needs detailPanel and reqUnitsPanel, which are set when the detail panel prefab finishes
        // loading. The After labels go back to question mark placeholders.
        string subpath = "After/Attribute Panel After";
        Transform tsfm = detailPanel.transform;
        UILabel uiLabelLevel = tsfm.Find(subpath + "/0 Level Value/box_level/Level").GetComponent<UILabel>();
        UILabel uiLabelLevelMax = tsfm.Find(subpath + "/0 Level Value/box_level/Level Max").GetComponent<UILabel>();
        UILabel uiLabelHp = tsfm.Find(subpath + "/1 HP Value/value").GetComponent<UILabel>();
        UILabel uiLabelAttack = tsfm.Find(subpath + "/2 ATK Value/value").GetComponent<UILabel>();
        UILabel uiLabelDefence = tsfm.Find(subpath + "/3 DEF Value/value").GetComponent<UILabel>();
        UILabel uiLabelSpeed = tsfm.Find(subpath + "/4 SPD Value/value").GetComponent<UILabel>();
        UILabel uiLabelCost = tsfm.Find(subpath + "/5 COST Value/5 COST Value").GetComponent<UILabel>();

        uiLabelLevel.text = "??";
        uiLabelLevelMax.text = "??";
        uiLabelHp.text = "????";
        uiLabelAttack.text = "????";
        uiLabelDefence.text = "????";
        uiLabelSpeed.text = "????";
        uiLabelCost.text = "??";

        subpath = "After/Skill Info After";
        UILabel uiLabelLeaderSkill = tsfm.Find(subpath + "/Leader Skill/Skill Name").GetComponent<UILabel>();
        UILabel uiLabelSkillPerc = tsfm.Find(subpath + "/Skill/Value").GetComponent<UILabel>();
        UILabel uiLabelSkillName = tsfm.Find(subpath + "/Skill/Skill Name").GetComponent<UILabel>();

        uiLabelLeaderSkill.text = "リーダースキル";
        uiLabelSkillPerc.text = "??";
        uiLabelSkillName.text = "リーダースキル";

        // The icon reset is skipped if the empty sprite was never captured during loading.
        if (emptySprite != null)
        {
            SpriteRenderer spreEmptyIcon = tsfm.Find("After/Unit_Icon_Bg_Elem/Icon").GetComponent<SpriteRenderer>();
            spreEmptyIcon.sprite = emptySprite;
            SpriteRenderer spreBackground = tsfm.Find("After/Unit_Icon_Bg_Elem/Sprite Background").GetComponent<SpriteRenderer>();
            spreBackground.sprite = null;
            SpriteRenderer spreElementType = tsfm.Find("After/Unit_Icon_Bg_Elem/Sprite Element Type").GetComponent<SpriteRenderer>();
            spreElementType.sprite = null;
        }

        // Restores normal scale on the icons of the five required-unit slots, named "Units/0" to
        // "Units/4".
        for (int i = 0; i < 5; i++)
        {
            SpriteRenderer spreIcon = reqUnitsPanel.transform.Find("Units/" + i.ToString() + "/Icon").GetComponent<SpriteRenderer>();
            spreIcon.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
    #endregion

    protected void updateBtnBreakStatus()
    {
        // The button is enabled only when all three conditions hold: the base unit is at max
        // level, enough money is left, and enough materials are held.
        bool isEnabled = isMaxLevel && isEnoughMoney && isEnoughMaterial;
        Messenger.SendToListeners(new Message("Evolution.UpdateBtnBreakStatus", isEnabled.ToString()));
    }

    #region Preload
    protected virtual void LoadDetailPanelAsync()
    {
        // The first call asks the sub-loader to build the panel. Later calls report it ready at
        // once, and both paths end in OnDetailPanelIsReady.
        if (!isDetailPanelCreated)
        {
            isDetailPanelCreated = true;
            Messenger.SendToListeners(new Message("EvolutionSubLoading.LoadDetailPanel", string.Empty));
        }
        else
        {
            Messenger.SendToListeners(new Message("Evolution.OnDetailPanelIsReady", string.Empty));
        }
    }

    protected virtual void LoadMovieModelAsync()
    {
        // Same pattern as the detail panel: load once, then report ready right away on later
        // evolutions.
        if (!isMovieModelCreated)
        {
            isMovieModelCreated = true;
            Messenger.SendToListeners(new Message("EvolutionSubLoading.LoadMovieModel", string.Empty));
        }
        else
        {
            Messenger.SendToListeners(new Message("Evolution.OnMovieModelIsReady", string.Empty));
        }
    }

    protected virtual void LoadResultPanelAsync()
    {
        if (!isResultPanelCreated)
        {
            isResultPanelCreated = true;
            Messenger.SendToListeners(new Message("EvolutionSubLoading.LoadResultPanel", string.Empty));
        }
    }
    #endregion

    protected virtual void showMessage(string type, string errorCode)
    {
        // For example, type "Evolution" with code "500" shows "Evolution. error_code=500."
        UITools.displayNoticeWindow(string.Format("{0}. error_code={1}.", type, errorCode));
    }

    public static bool CheckEvolutionAble( DataUnitList.DataUnitItem unitData )
    {
        // 素材ユニットか
        if ( !unitData.isMaterial )
        {
            // 進化情報が含まれているか
            if ( unitData.evolution != null )
            {
                // 「進化先」が0でないか
                if ( !string.IsNullOrEmpty( unitData.evolution.evolution_to )
                    && unitData.evolution.evolution_to != "0" )
                {
                    return true;
                }
            }
        }
        // Returns true only for a non-material unit whose evolution info has an evolution_to that
        // is neither null, empty nor "0".
        return false;
    }
}
