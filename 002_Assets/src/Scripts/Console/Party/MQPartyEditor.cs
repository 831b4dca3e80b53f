/*
 * Drives a party-editing screen with ten party slots, numbered 1 to 10, and shows the slot held in
 * VELNELIX.GAME.PARTY.EDITOR.TargetPartySlot. The user swaps units into that party from a unit
 * list. Start registers message listeners, builds the target party's slide, then starts a
 * coroutine that builds slides for the other nine slots. Each party is stored in partyList at
 * index slot − 1. A click on a unit runs unitOnClick, which checks for duplicates and for cost
 * against the member's max_cost before placing the unit at the selected icon's order. Removals,
 * cursor moves and unit-count updates all call updatePartyDarkStatus again, so the list greys out
 * units that no longer fit. Saving sends partyList through APIPartiesUpdate and changes scene only
 * when the SaveSuccess message arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Velnelix.ServerAccess;
using System.Linq;

[RequireComponent(typeof(APIPartiesUpdate))]
public class MQPartyEditor : PartyUnitClickHandler
{
    #region instance vars

    /// <summary>
    /// Indexed by slot number minus one, so slot 1 is partyList[0]. Entries stay null until
    /// Party.Create fills them: InitPartySlider does this for the target slot and MakeOtherSliders
    /// for the rest.
    /// </summary>
    private Party[]          partyList = new Party[10];
    public  UILabel          targetPartySlotLabel;
    public  UILabel          targetPartyNameLabel;
    public  MQPartySliderHandler    partySliderHandler;
    private GameObject       removeUnitIcon;
    private MessageRegisterHelper msgRegister;
    /// <summary>
    /// Scene name taken from the SaveAndChangeScene message and held until SaveSuccess arrives, so
    /// the scene change waits for the save request to report back.
    /// </summary>
    private string           nextScene = string.Empty;

    // 他クラスから参照
    public GameObject mainPanel;
    public GameObject removeUnitIconPrefab;
    public ButtonPartyNameHandler nameHldr;

    #endregion


    #region PartyData

    public Party currentParty
    {
        // Requires TargetPartySlot to be in 1..10; a value outside that range indexes outside the
        // array.
        get { return partyList[VELNELIX.GAME.PARTY.EDITOR.TargetPartySlot - 1]; }
    }

    #endregion



    protected override void OnAwake()
    {
        base.OnAwake();
    }

    // Use this for initialization
    void Start ()
    {
        // Listeners are registered before the slider is built, so cursor-change messages that the
        // slides send while drawing reach this editor.
        RegistListeners();

        Messenger.SendToListeners(new Message("Scene.TopCommonUIActive", "false"));
        Messenger.SendToListeners(new ObjectMessage("CommonUI.ResetDragCameraPosition", new Vector3(0.0f, 147.22f, 0.0f)));

        InitPartySlider();

        // Turns on the unit list's remove button with OnClickRemoveUnitButton as its callback;
        // SaveAndChangeScene turns it off again.
        SetRemoveUnit(new Message(string.Empty, "true"));
    }

    protected override void OnDestroy()
    {
        // Rebuilds the unit list's in-party marks from all parties in DataMemberPartyList as the
        // screen closes.
        resetUnitListStatus();

        UnRegistListeners();
    }

    #region MessageListener

    private void RegistListeners()
    {
        // A new helper on every call; UnRegistListeners removes everything registered through it.
        msgRegister = new MessageRegisterHelper();
        msgRegister.register(new Listener("Party.Editor.PartyMemberUnitIconCursorDidChange", gameObject, PartyMemberUnitCursorDidChange));
        msgRegister.register(new Listener("Party.Editor.SaveAndChangeScene", gameObject, SaveAndChangeScene));
        msgRegister.register(new Listener("Party.Editor.SaveSuccess"       , gameObject, SaveSuccess));
        msgRegister.register(new Listener("UnitList.DisplayProfile"        , gameObject, OnDisplayProfile));
        msgRegister.register(new Listener("UnitList.UnitRemove"            , gameObject, SetRemoveUnit));

        msgRegister.register(new Listener("UnitList.UpdateUnitCount", gameObject, OnUpdateUnitCount));
    }

    private void UnRegistListeners()
    {
        if (msgRegister != null)
        {
            msgRegister.unregisterAll();
        }
    }

    #endregion



    private void Draw()
    {
        targetPartySlotLabel.text = "PARTY - " + currentParty.slot.ToString();
        targetPartyNameLabel.text = currentParty.partyName;
    }


    private void InitPartySlider()
    {
        // The target slot is created and drawn at once on slide index 0, while the other nine are
        // filled in by MakeOtherSliders.
        var modifyPartySlot = Party.Create(VELNELIX.GAME.PARTY.EDITOR.TargetPartySlot);
        partyList[VELNELIX.GAME.PARTY.EDITOR.TargetPartySlot - 1] = modifyPartySlot;

        partySliderHandler.InitParty(modifyPartySlot);
        nameHldr.reset();
        // Must run after InitParty, because updatePartyDarkStatus reads
        // partySliderHandler.currentSlide, which InitParty creates.
        updatePartyDarkStatus(currentParty.totalCost);

        Draw();

        StartCoroutine(MakeOtherSliders());
    }
    
    IEnumerator MakeOtherSliders()
    {
        // Walks the nine remaining slots, starting just after the target and wrapping from 10 back
        // to 1, and puts them on slide indices 1 to 9 in that order. Example: target slot 9 places
        // slot 10 on slide 1, slot 1 on slide 2, and so on up to slot 8 on slide 9.
        int index = VELNELIX.GAME.PARTY.EDITOR.TargetPartySlot + 1;
        for (int i = 1; i < 10; i++)
        {
            if (index > 10)
            {
                index = 1;
            }
            var newParty = Party.Create(index);
            partyList[index - 1] = newParty;
            // These slides only get their party here and are not drawn; SlideLeft and SlideRight
            // draw a slide when it comes on screen.
            StartCoroutine(partySliderHandler.InitParty(i, newParty));
            index++;
        }
        yield return new WaitForSeconds(0.0f);
    }
    
    private void targetPartySlotDidChange(string SlideWay)
    {
        // Creates the party for the new slot if its entry is still null.
        if (partyList[VELNELIX.GAME.PARTY.EDITOR.TargetPartySlot - 1] == null)
        {
            var modifyPartySlot = Party.Create(VELNELIX.GAME.PARTY.EDITOR.TargetPartySlot);
            partyList[VELNELIX.GAME.PARTY.EDITOR.TargetPartySlot - 1] = modifyPartySlot;
        }

        // Slot numbers and slide indices move together. The next slot arrives as "slide_to_left",
        // and SlideLeft advances the slider index by one. This matches MakeOtherSliders, where
        // slide i holds slot target + i with wraparound.
        if (SlideWay == "slide_to_left")
        {
            StartCoroutine(partySliderHandler.SlideLeft(currentParty));
        }
        else
        {
            StartCoroutine(partySliderHandler.SlideRight(currentParty));
        }

        nameHldr.reset();
        Draw();
    }



    protected override IEnumerator unitOnClick ()
    {
        yield return StartCoroutine(base.unitOnClick());

        // The base coroutine sets clickedUnitDataItem; if it is null, the click does nothing.
        if (clickedUnitDataItem == null) yield break;

        DataUnitList.DataUnitItem clickedItem = (DataUnitList.DataUnitItem)clickedUnitDataItem;

        MemberUnit mu = MemberUnit.Find(clickedItem.member_unit_id.ToInt());

        // Checks run in this order: the same member unit is already in the party, a unit with the
        // same unit_id is already in it, the unit is a material, and the cost is over budget. Any
        // failure returns without changing the party.
        if (currentParty.HasUnit(clickedItem.member_unit_id))
        {
            MessageBox.MessageWindowQueue.Enqueue(new MessageBox.Notice
            {
                titleLabel = Localization.instance.Get("sc_party_msg_warning_title"),
                contentLabel = Localization.instance.Get("sc_party_msg_warning_already_inparty"),
                duringTime = 0.3f
            });
            yield break;
        }

        // Compares by unit_id rather than member_unit_id, so two owned copies of the same unit
        // cannot share a party.
        if (sameIdUnitsinParty(clickedItem.unit_id))
        {
            var popup = new MessageBox.OneClick
            {
                titleLabel = Localization.instance.Get("sc_party_msg_warning_title"),
                contentLabel = Localization.instance.Get("sc_battle_unit_id_repeat_in_party"),
                confirmButtonLabel = Localization.instance.Get("common_return")
            };
            popup.Display();
            yield break;
        }

        // The budget for the clicked unit is the remaining cost plus the cost of the unit in the
        // selected icon, since that unit gets replaced. Example: max_cost 100, party total 90 and
        // a selected icon worth 15 leave room for cost 25; cost 26 is rejected.
        int leftCost = CommData.MemberMe.item.max_cost - currentParty.totalCost;
        int currCost = 0;

        PartyIconHandler ic = partySliderHandler.currentSlide.GetComponent<MQPartySlideHandler>().SelectedUnitIconController;
        if (ic != null)
        {
            currCost = ic.getCost();
        }
        if (clickedItem.isMaterial)
        {
            yield break;
        }
        if (clickedItem.cost > (leftCost + currCost))
        {
            MessageBox.MessageWindowQueue.Enqueue(new MessageBox.Notice
            {
                titleLabel = Localization.instance.Get("sc_party_msg_warning_title"),
                contentLabel = Localization.instance.Get("sc_party_msg_warning_content"),
                duringTime = 0.3f
            });
            yield break;
        }

        // The icon's order is its position in the party. The old unit at that position is removed
        // before the new one is set, so totalCost reflects the swap.
        int order = ic.GetComponent<MQPartyUnitIconHandler>().order;
        currentParty.RemoveUnit(order);
        currentParty.SetUnit(order, mu);
        ic.SetMemberUnit(mu);

        // Re-sends whether the remove button should be active for the selected icon.
        RemoveAvailableCheck();

        updatePartyDarkStatus(currentParty.totalCost);

        // Moves the cursor to the next icon, wrapping to the first after the last, so repeated
        // clicks fill the party in order.
        partySliderHandler.currentSlide.GetComponent<MQPartySlideHandler>().SelectedNextPartyUnit();
        partySliderHandler.currentSlide.GetComponent<MQPartySlideHandler>().refresh();
    }



    void updatePartyDarkStatus(int totalCost)
    {
        // Same budget rule as unitOnClick: the remaining cost plus the selected icon's cost. The
        // list darkens units that could not replace the selected one.
        int leftCost = CommData.MemberMe.item.max_cost - totalCost;
        int currCost = 0;

        PartyIconHandler ic = partySliderHandler.currentSlide.GetComponent<MQPartySlideHandler>().SelectedUnitIconController;

        if (ic != null)
        {
            currCost = ic.getCost();
        }
        leftCost += currCost;

        UnitListManager.SetPartyDark(currentParty, leftCost);
    }


    bool sameIdUnitsinParty(string unitId)
    {
        bool result = false; 

        // A null memberList or null entries just mean no match.
        MemberUnit[] muList = currentParty.memberList;
        if (muList != null)
        {
            for (int index = 0; index < muList.Length; ++index)
            {
                if (muList[index] != null)
                { 
                    // unitId is turned into a string so it can be compared with the list item's
                    // string unit_id.
                    if (muList[index].unitId.ToString() == unitId)
                    {
                        result = true;
                        break;
                    }
                }
            }
        }

        return result;
    }

    void resetUnitListStatus()
    {
        // Used as a set, so a unit that appears in several parties is passed on only once.
        Dictionary<string, bool> unitDatas = new Dictionary<string, bool>();
        foreach (var party in DataMemberPartyList.instance.parties)
        {
            // Reads five member positions per party and skips empty ones, which return a null id.
            for (int i = 0; i < 5; i++)
            {
                string id = party.Value.GetMemberUnitId(i);
                if (id == null)
                    continue;

                if (unitDatas.ContainsKey(id) == false)
                    unitDatas.Add(id, true);
            }
        }

        UnitListManager.SetPartyUnit(unitDatas.Keys.ToList());
    }


    public void OnClickRemoveUnitButton()
    {
        PartyIconHandler ic = partySliderHandler.currentSlide.GetComponent<MQPartySlideHandler>().SelectedUnitIconController;
        MQPartyUnitIconHandler mcc = ic.GetComponent<MQPartyUnitIconHandler>();
        int clickOrder = mcc.order;
        // Order 0 is the first position. It is never cleared here, which matches
        // RemoveAvailableCheck reporting "false" for order 0.
        if (clickOrder == 0) return;

        // Clears the icon's data and blanks it, then removes the unit from the party. After that
        // it updates the list darkening and the slide labels, and hides the remove button.
        mcc.setUnitData(null);
        StartCoroutine(ic.ToBlank(true));
        currentParty.RemoveUnit(clickOrder);

        updatePartyDarkStatus(currentParty.totalCost);

        partySliderHandler.currentSlide.GetComponent<MQPartySlideHandler>().refresh();

        MessageManager.Instance.SendToListeners(new Message("UnitListView.ActivePartyRemoveIcon", "false"));
    }

    private void PartyMemberUnitCursorDidChange(Message m)
    {
        RemoveAvailableCheck();
        updatePartyDarkStatus(currentParty.totalCost);
    }

    private void RemoveAvailableCheck()
    {
        MQPartyUnitIconHandler mcc = partySliderHandler.currentSlide.GetComponent<MQPartySlideHandler>().SelectedUnitIconController.GetComponent<MQPartyUnitIconHandler>();
        if (mcc == null) return;
        //先頭者はいない  || setされていない
        string portBoolStr = (mcc.order == 0 || mcc.getUnitData() == null) ? "false" : "true";
        MessageManager.Instance.SendToListeners(new Message("UnitListView.ActivePartyRemoveIcon", portBoolStr));
    }

    #region button event


    public void LoadPrevTarget()
    {
        // Slots wrap: going back from 1 gives 10, and LoadNextTarget turns anything at 10 or above
        // into 1.
        if (VELNELIX.GAME.PARTY.EDITOR.TargetPartySlot == 1)
        {
            VELNELIX.GAME.PARTY.EDITOR.TargetPartySlot = 10;
        }
        else
        {
            VELNELIX.GAME.PARTY.EDITOR.TargetPartySlot--;
        }
        // Going to the previous slot uses "slide_to_right", so SlideRight steps the slide index
        // back with wraparound (0 becomes 9).
        targetPartySlotDidChange("slide_to_right");
    }

    public void LoadNextTarget()
    {
        if (VELNELIX.GAME.PARTY.EDITOR.TargetPartySlot >= 10)
        {
            VELNELIX.GAME.PARTY.EDITOR.TargetPartySlot = 1;
        }
        else
        {
            VELNELIX.GAME.PARTY.EDITOR.TargetPartySlot++;
        }
        targetPartySlotDidChange("slide_to_left");
    }

    public void OnClickBackButton()
    {
        // Leaves for the deck scene without sending partyList.
        Messenger.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", "sc_deck"));
    }

    private void OnDisplayProfile(Message m)
    {
        // bool.Parse throws unless the value parses as "true" or "false".
        bool DisplayProfile = bool.Parse(m.MessageValue);
        Debug.Log(DisplayProfile);

        if (DisplayProfile)
        {
            var localPos = mainPanel.transform.localPosition;
            // While a profile is shown, the main panel's z is set to 1000 and the top UI is shown;
            // closing the profile restores z to 0 and hides the top UI.
            mainPanel.transform.localPosition = new Vector3(localPos.x, localPos.y, 1000f);
            Messenger.SendToListeners(new Message("CommonUI.DisplayTopUI", "true"));
        }
        else
        {
            var localPos = mainPanel.transform.localPosition;
            mainPanel.transform.localPosition = new Vector3(localPos.x, localPos.y, 0f);
            Messenger.SendToListeners(new Message("CommonUI.DisplayTopUI", "false"));
        }
    }

    private void SaveAndChangeScene(Message msg)
    {
        // Turns off the list's remove button before the save starts.
        SetRemoveUnit(new Message(string.Empty, "false"));
        Messenger.SendToListeners(new ObjectMessage("CommonUI.ResetDragCameraPosition", new Vector3(0.0f, 67.98f, 0.0f)));

        nextScene = msg.MessageValue;
        var updater = gameObject.GetComponent<APIPartiesUpdate>();
        // Sends every entry of partyList in one request. The scene changes only later, in
        // SaveSuccess.
        StartCoroutine(updater.request(new object[] { partyList }));
    }

    private void SaveSuccess(Message msg)
    {
        // Uses the scene name stored by SaveAndChangeScene.
        Messenger.SendToListeners(new Message("Scene.ChangeWithSave", nextScene));
    }

    public bool setPartyName(string name)
    {
        // A name containing a banned word leaves the party name unchanged and shows a popup. The
        // return value tells the caller whether the name was accepted.
        if (isBanWord(name) == false)
        {
            currentParty.partyName = name;
            return true;
        }
        else
        {
            var popup = new MessageBox.OneClick()
            {
                contentLabel = Localization.instance.Get("Sc_register_ng_name"),
                confirmButtonLabel = Localization.instance.Get("common_yes")
            };
            popup.Display();
            return false;
        }
    }

    public void OnSubmit()
    {
        // Applies the input field's value straight to the current party, with no ban-word check,
        // then clears the field.
        currentParty.partyName = UIInput.current.value;
        UIInput.current.value = string.Empty;
    }

    private bool isBanWord(string str)
    {
        string[] targets;
        {
            TextAsset asset;
            // The ban list is loaded from the banWords text resource on every call and split on
            // CRLF, one entry per line.
            asset = Resources.Load("banWords", typeof(TextAsset)) as TextAsset;
            targets = asset.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
            Resources.UnloadUnusedAssets();
        }
        foreach (string word in targets)
        {
            // Substring match: a name is rejected if it contains any entry anywhere in it.
            if (str.Contains(word)) return true;
        }
        return false;
    }

    #endregion

    private void SetRemoveUnit(Message m)
    {
        Debug.Log("######## removeUnit !!" + m.MessageValue);
        // Any value other than exactly "true" turns the remove button off.
        bool createRemoveIcon = (m.MessageValue == "true");
        UnitListManager.SetPartyRemoveButtonStatus(createRemoveIcon, OnClickRemoveUnitButton);
    }

    private void OnUpdateUnitCount(Message msg)
    {
        // The list changed, so its darkening is recomputed against the current budget.
        updatePartyDarkStatus(currentParty.totalCost);
    }

}
