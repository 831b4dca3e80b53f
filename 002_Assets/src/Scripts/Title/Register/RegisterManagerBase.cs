/*
 * Drives the registration screen through Messenger: separate messages set the player name, pick or
 * re-pick the first character, send the registration request and handle the login that follows.
 * Name and character choices are accumulated in one ParamRegister, so TitleScreen.Register must
 * come after both. After TitleScreen.Logged it loads the unit list and party, downloads unit asset
 * bundles, resolves the party's units and announces the leader for summoning. Subclasses react
 * through the two abstract hooks and must fill characterIntroductions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using Velnelix.RequestParameter;
using Velnelix.ServerAccess;

using UnityEngine;

public abstract class RegisterManagerBase : MessageBehaviour
{
    public Texture2D[] characterImages;
    public UITexture characterTexture;
    public UILabel characterIntroduction;
    public UIInput uiInput;
    protected Dictionary<int, string> characterIntroductions;
    private ParamRegister paramRegister = new ParamRegister();
    private ParamMemberName paramMemberName = new ParamMemberName();
    public APIRegister apiRegister;
    public APIMemberName apiMemberName;
    public UnitList apiUnitList;
    public ShowUnit apiShowUnit;
    public MemberPartyShow apiShowParty;
    public UILabel uiLabelNGText;

    void Start()
    {
        // Device fields are filled once; later steps only add member_name and first_unit_type to
        // the same object.
        paramRegister.terminal_type = Constants.TerminalType.Android.ToString();
        paramRegister.terminal_info = SystemInfo.deviceModel;
        paramRegister.terminal_info += " / " + SystemInfo.operatingSystem;
        paramRegister.language = VELNELIX.GAME.language;
        paramRegister.timezone = Velnelix.TimeZone.GetCurrentOffset();
    }

    protected override void OnAwake()
    {
        Messenger.RegisterListener(new Listener("TitleScreen.SetPlayerName", gameObject, "setPlayerName"));
        Messenger.RegisterListener(new Listener("TitleScreen.SetFirstMegami", gameObject, "setFirstMegami"));
        Messenger.RegisterListener(new Listener("TitleScreen.ReSelectMegami", gameObject, "reSelectMegami"));
        Messenger.RegisterListener(new Listener("TitleScreen.Register", gameObject, "register"));
        Messenger.RegisterListener(new Listener("TitleScreen.Logged", gameObject, "logged"));

        Messenger.RegisterListener(new Listener("Scene.Change", gameObject, "sceneChange"));
    }

    protected void OnDestroy()
    {
        Messenger.RemoveListener("TitleScreen.SetPlayerName", gameObject);
        Messenger.RemoveListener("TitleScreen.SetFirstMegami", gameObject);
        Messenger.RemoveListener("TitleScreen.ReSelectMegami", gameObject);
        Messenger.RemoveListener("TitleScreen.Register", gameObject);
        Messenger.RemoveListener("TitleScreen.Logged", gameObject);

        Messenger.RemoveListener("Scene.Change", gameObject); 
    }

    private void sceneChange(Message m)
    {
        string nextScene = m.MessageValue;

        Application.LoadLevel(nextScene);
    }

    private IEnumerator setPlayerName(Message m)
    {
        // An empty input field sends no request.
        if (uiInput.value == string.Empty)
            yield break;

        paramMemberName.member_name = uiInput.value;
        Debug.Log("member_name: " + paramRegister.member_name);

        apiMemberName.extendSucceededCallBack += registerPlayerNameSucceeded;
        yield return StartCoroutine(apiMemberName.request(paramMemberName));
    }

    /// <summary>
    /// Runs as apiMemberName's success callback; an empty member_name after the request shows the
    /// NG label and puts that value back into the input, otherwise the name is copied into
    /// ParamRegister and the subclass hook runs half a second after the panels are switched.
    /// </summary>
    private IEnumerator registerPlayerNameSucceeded(ResponseData responseData)
    {
        if (apiMemberName.isWWW)
            yield break;

        if (paramMemberName.member_name == string.Empty)
        {
            uiLabelNGText.gameObject.SetActive(true);
            uiInput.value = paramMemberName.member_name;
            yield break;
        }

        uiLabelNGText.gameObject.SetActive(false);
        paramRegister.member_name = paramMemberName.member_name;

        Messenger.SendToListeners(new Message("TitleScreen.DisplayNameRegister", "false"));
        Messenger.SendToListeners(new Message("TitleScreen.RegisterPlayerNameSucceeded", string.Empty));

        yield return new WaitForSeconds(0.5f);

        OnRegisterPlayerNameSuccessed();
    }

    protected abstract void OnRegisterPlayerNameSuccessed();

    private IEnumerator setFirstMegami(Message m)
    {
        if (m.MessageValue == string.Empty)
            yield break;

        // The message value is the 1-based character number: "2" selects characterImages[1] and
        // characterIntroductions[2], and is also sent as first_unit_type. A non-numeric value
        // makes int.Parse throw.
        int selectedMagamiID = int.Parse(m.MessageValue);
        paramRegister.first_unit_type = m.MessageValue;

        characterTexture.mainTexture = characterImages[selectedMagamiID - 1];
        characterIntroduction.text = Localization.instance.Get(characterIntroductions[selectedMagamiID]);

        Debug.Log("first_unit_type: " + paramRegister.first_unit_type);

        Messenger.SendToListeners(new Message("TitleScreen.DisplayMegamiSelection", "false"));

        // Hiding and showing are half a second apart, and the hook runs only after the chosen
        // character is shown.
        yield return new WaitForSeconds(0.5f);
        Messenger.SendToListeners(new Message("TitleScreen.DisplaySelectedMegami", "true"));

        OnSetFirstCharactered(selectedMagamiID);
    }

    protected abstract void OnSetFirstCharactered(int selectedMagamiID);

    private IEnumerator reSelectMegami(Message m)
    {
        Messenger.SendToListeners(new Message("TitleScreen.DisplaySelectedMegami", "false"));

        yield return new WaitForSeconds(0.3f);

        Messenger.SendToListeners(new Message("TitleScreen.DisplayMegamiSelection", "true"));
    }

    private IEnumerator register(Message m)
    {
        // Sends whatever ParamRegister holds at this point, including the name and character from
        // the earlier steps if they have run.
        yield return StartCoroutine(apiRegister.request(paramRegister));
    }

    private IEnumerator logged(Message m)
    {
        // Unit list and party are requested one after the other, since the loops below read both
        // results from CommData and apiShowParty.
        yield return StartCoroutine(apiUnitList.request(null));

        yield return StartCoroutine(apiShowParty.request(null));

        Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "true"));

        int partyMemberIndex = 0;
        foreach (DataUnitList.DataUnitItem item in CommData.UnitList.unitItems.Values)
        {
            string path = string.Format(Constants.AssetBundle.BundlePaths["units"], item.skin_code);

            if (!CommData.AssetBundleList.assets["units"].ContainsKey(item.skin_code))
            {
                Debug.LogWarning("Missing version control, skin_code: " + item.skin_code);
                continue;
            }

            int VersionNumber = CommData.AssetBundleList.assets["units"][item.skin_code].VersionNumber;
            
            // Only the first unit with a bundle entry is awaited; later downloads start without
            // waiting, so they may still be running when this method goes on. Units skipped for a
            // missing entry do not advance the counter.
            if (partyMemberIndex == 0)
            {
                yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(path, VersionNumber));
            }
            else
            {
                StartCoroutine(AssetBundleManager.downloadAssetBundle(path, VersionNumber));
            }

            partyMemberIndex++;
        }


        List<DataUnitList.DataUnitItem> units = new List<DataUnitList.DataUnitItem>();
        int partyMemberCount = 5;
        // Reads fields member_unit_1_id to member_unit_5_id by reflection in slot order; absent
        // fields and IDs not in the unit list are skipped, so units[0] is the first filled slot
        // and at least one must match.
        for (int i = 1; i <= partyMemberCount; i++)
        {
            FieldInfo memberUnitStatus = apiShowParty.party.item.GetType().GetField("member_unit_" + i + "_id");

            if (memberUnitStatus == null)
                continue;

            string memberUnitID = memberUnitStatus.GetValue(apiShowParty.party.item).ToString();

            if (CommData.UnitList.unitItems.ContainsKey(memberUnitID))
            {
                units.Add(CommData.UnitList.unitItems[memberUnitID]);
            }
        }

        var unitIDs = new object[units.Count];
        for (int i = 0; i < units.Count; ++i)
        {
            unitIDs[i] = units[i].unit_id;
        }

        // unit_growth_type is read from the unit-list entry before apiShowUnit runs and copied
        // onto the CachedUnits entry that replaces units[0].
        var grouthType = units[0].unit_growth_type;
        
        yield return StartCoroutine(apiShowUnit.request(unitIDs));

        units[0] = CommData.CachedUnits[units[0].unit_id];
        units[0].unit_growth_type = grouthType;//first get type

        // The leader is announced as selected, then summoned, then the summon movie is asked to
        // play, in that order.
        Messenger.SendToListeners(new ObjectMessage("UnitList.Selected", units[0]));
        Messenger.SendToListeners(new ObjectMessage("UnitList.Summon", units[0]));
        Messenger.SendToListeners(new Message("Summon.PlaySummonMovie", "true"));
    }
}
