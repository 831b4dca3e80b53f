/*
 * Shows one party card: party name, leader skill, supporter skill, a row of unit icons and a
 * battle-start button. SetupPartyAndSetIndex stores the party key this card represents and fills
 * the card. The "QuestStory.SetupParty" message refills it from the editor's target slot, and
 * "QuestStory.UpdateSelectedSupporter" adds the supporter icon at seat 5. Icons come back through
 * UnitIconRuntimePool callbacks into iconCallBack, which places them and records them in unitList,
 * so CollectUnitIcon can destroy them before the next fill. The battle button sends
 * "QuestStory.SelectPartySlot" with the stored key unless the party holds duplicate unit IDs.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleCheckUnit : MonoBehaviour
{
    public UILabel labelPartyName;
    public UILabel labelLeaderSkillName;
    public UILabel labelLeaderSkillDescription;
    public UILabel labelFriendSkillName;
    public UILabel labelFriendSkillDescription;
    public UILabel labelBattleOffTip;
    public UIButton buttonBattleStart;
    public Transform unitIconRoot;


    /// <summary>
    /// Set by OnSelectedSupporter. SetupSupporter and the seat-5 branch of iconCallBack read it
    /// later.
    /// </summary>
    private Velnelix.ServerResponse.DataSupporters.Supporter supporter = null;
    /// <summary>
    /// Every icon delivered to iconCallBack, supporter included; emptied by CollectUnitIcon.
    /// </summary>
    private List<GameObject> unitList;
    private MessageRegisterHelper msgRegHelper;
    /// <summary>
    /// Key into DataMemberPartyList.parties for this card; used by the battle button message and
    /// the duplicate check.
    /// </summary>
    private int index;

    //friend
    private GameObject supporterIcon = null;

    void Awake()
    {
        // Created in Awake so the list exists before any setup call can add icons.
        unitList = new List<GameObject>();
    }

    void OnEnable()
    {
        // A new helper is made on each enable; OnDisable unregisters everything through it.
        msgRegHelper = new MessageRegisterHelper();
        msgRegHelper.register(new Listener("QuestStory.UpdateSelectedSupporter", gameObject, "OnSelectedSupporter"));
        msgRegHelper.register(new Listener("QuestStory.SetupParty", gameObject, "SetupParty"));
        if (buttonBattleStart != null)
        {
            UIEventListener.Get(buttonBattleStart.gameObject).onClick += new UIEventListener.VoidDelegate(ButtonEventBattle);
        }
    }
    void OnDisable()
    {
        if (msgRegHelper != null)
            msgRegHelper.unregisterAll();
        if (buttonBattleStart != null)
        {
            // Removal works with a newly built delegate because delegate equality compares the
            // target and the method.
            UIEventListener.Get(buttonBattleStart.gameObject).onClick -= new UIEventListener.VoidDelegate(ButtonEventBattle);
        }
    }

    public void SetupPartyAndSetIndex(int partyIndex , DataMemberParty.Item party)
    {
        // Stores the key before filling the card; only the battle button path reads it.
        index = partyIndex;
        SetupParty(party);
    }

    void OnSelectedSupporter(ObjectMessage objMsg)
    {
        // The payload must be a Supporter, otherwise the cast throws InvalidCastException.
        supporter = (Velnelix.ServerResponse.DataSupporters.Supporter)objMsg.obj;
        SetupSupporter();
    }

    void SetupParty(Message m){
        if (DataMemberPartyList.instance == null)
            return;

        // The message content is ignored. The party comes from TargetPartySlot, and index is not
        // changed.
        DataMemberParty.Item party = DataMemberPartyList.instance.parties[VELNELIX.GAME.PARTY.EDITOR.TargetPartySlot];
        SetupParty(party);
    }

    void ButtonEventBattle(GameObject gObj)
    {
        // The duplicate check shows its own warning dialog, so this branch only handles the
        // success case.
        if (!sameIdUnitsinParty())
        {
            // Unloads all asset bundles before announcing the chosen party key.
            AssetBundleManager.UnloadAll();
            MessageManager.Instance.SendToListeners(new Message("QuestStory.SelectPartySlot", index.ToString()));
        }
    }

    void SetupParty(DataMemberParty.Item party)
    {
        // Old icons are destroyed before the early returns, so the row is cleared even when the
        // data is missing.
        CollectUnitIcon();
        if (DataMemberPartyList.instance == null)
            return;

        bool isCanBattle = true;
        labelPartyName.text = party.party_name;
        string[] units = party.GetPartyUnits();
        if (CommData.UnitList == null)
            return;

        for (int i = 0; i < units.Length; i++)
        {
            string member_unit_id = string.Empty;
            string member_unit_level = string.Empty;
            string unitId = units[i];
            if (CommData.UnitList.unitItems.ContainsKey(unitId))
            {
                DataUnitList.DataUnitItem itemUnit = CommData.UnitList.unitItems[unitId];
                member_unit_id = itemUnit.unit_id;
                member_unit_level = itemUnit.unit_level.ToString();
                // Seat 0 is the leader. Its skill labels change only when the leader ID is found
                // in UnitList; otherwise they keep their earlier text.
                if (i == 0) // leader skill
                {
                    if (string.IsNullOrEmpty(itemUnit.leader_skill_name))
                    {
                        labelLeaderSkillName.text = Localization.instance.Get("element_name_none");
                    }
                    else
                    {
                        labelLeaderSkillName.text = itemUnit.leader_skill_name;
                    }

                    labelLeaderSkillDescription.text = itemUnit.leader_skill_description;
                }
            }

            // The loop variable is copied because the callback may run after the loop has moved
            // on. A for-loop variable is shared across iterations, so capturing i directly would
            // not keep the seat number.
            int seat = i;
            UnitIconRuntimePool.GetUnitIcon(member_unit_id, member_unit_level, unitIconRoot, Vector3.zero, Vector3.one, icon =>
                {
                    iconCallBack(seat, member_unit_id, icon);
                });
        }

        BattleButtonEnable = isCanBattle;
    }

    void SetupSupporter()
    {
        if (supporter == null)
            return;

        // Destroys the previous supporter icon so that reselecting a supporter does not stack
        // icons at seat 5.
        if (supporterIcon != null)
            Destroy(supporterIcon);

        string supporter_unit_id = supporter.unit_id.ToString();
        string supporter_unit_level = supporter.unit_level.ToString();

        UnitIconRuntimePool.GetUnitIcon(supporter_unit_id, supporter_unit_level, unitIconRoot, Vector3.zero, Vector3.one, icon =>
            {
                // The supporter always uses seat 5, so it lands at x 505.
                iconCallBack(5, supporter_unit_id, icon);
            });

        // The supporter's leader skill is shown only for a friend. Other supporters get an empty
        // name and the localized "supporter_skill_off" text.
        bool isFriend = FriendController.IsFriendID(supporter.member_id.ToString());
        if (isFriend)
        {
            this.labelFriendSkillName.text = supporter.leader_skill_name;
            this.labelFriendSkillDescription.text = supporter.leader_skill_description;
        }
        else
        {
            this.labelFriendSkillName.text = string.Empty;
            this.labelFriendSkillDescription.text = "supporter_skill_off".Localize();
        }
    }


    void iconCallBack(int i ,string member_unit_id , Transform icon)
    {
        // Names the icon "seat_unitid" and spaces icons 101 apart: seat 2 goes to x 202.
        icon.name = i.ToString() + "_" + member_unit_id;
        icon.localPosition = new Vector3(i * 101, 0, 0);
        unitList.Add(icon.gameObject);

        DataUnitList.DataUnitItem unitData = null;
        UnitIconHandler handler = icon.GetComponent<UnitIconHandler>();

        // Seat 5 looks up the supporter's data by member_id in the cached supporter table. If that
        // table is null, the method returns and the icon keeps no sort data.
        if (i == 5)
        {
            if (Velnelix.ServerAccess.APISupporters.CachedSupporterData == null)
            {
                return;
            }
            Velnelix.ServerAccess.APISupporters.CachedSupporterData.TryGetValue(supporter.member_id, out unitData);
            supporterIcon = icon.gameObject;
        }
        else
        { 
            CommData.UnitList.unitItems.TryGetValue(member_unit_id, out unitData);
        }

        // Display same way with UnitList
        if (handler != null && unitData != null)
            handler.SetSortData("level", unitData);
    }

    /// <summary>
    /// Write-only toggle. It enables or disables the button and its collider, shows the off tip
    /// when disabled, and tints every child widget white or 0.5 grey.
    /// </summary>
    bool BattleButtonEnable { set
    {
        if (buttonBattleStart == null)
            return;
        
        buttonBattleStart.enabled = value;
        buttonBattleStart.collider.enabled = value;
        labelBattleOffTip.enabled = !value;
        UIWidget[] widgets =  buttonBattleStart.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget sprite in widgets)
        {
            sprite.color = value ? Color.white : new Color(0.5f, 0.5f, 0.5f);
        }
    } }

    /// <summary>
    /// Destroy takes effect later in the frame, but the list is cleared at once so new icons start
    /// a fresh record.
    /// </summary>
    void CollectUnitIcon()
    {
        foreach (GameObject obj in unitList)
        {
            Destroy(obj);
        }

        unitList.Clear();
    }

    /// <summary>
    /// Compares every ordered pair of non-null units by unit_id. On the first match, both i and j
    /// are set to Count to end the two loops. For IDs [A, B, A], the pair i=0, j=2 matches, a
    /// warning dialog is shown and true is returned.
    /// </summary>
    bool sameIdUnitsinParty()
    {
        bool ret = false;

        // Uses this card's stored key, not the editor's TargetPartySlot.
        DataMemberParty.Item party = DataMemberPartyList.instance.parties[index];
        List<DataUnitBase> dataUnits = party.GetPartyUnitData();

        if (dataUnits != null)
        {
            for (int i = 0; i < dataUnits.Count; i++)
            {
                for (int j = 0; j < dataUnits.Count; j++)
                {
                    if (i != j)
                    {
                        if (dataUnits[i] != null && dataUnits[j] != null)
                        {
                            if (dataUnits[i].unit_id == dataUnits[j].unit_id)
                            {
                                ret = true;
                                i = dataUnits.Count;
                                j = dataUnits.Count;
                            }
                        }
                    }
                }
            }
        }

        if (ret)
        {
            MessageBox.OneClick param = new MessageBox.OneClick();
            param.titleLabel = Localization.instance.Get("sc_party_msg_warning_title");
            param.contentLabel = Localization.instance.Get("sc_battle_unit_id_repeat_in_party");
            param.confirmButtonLabel = Localization.instance.Get("common_return");
            param.Display();
        }

        return ret;
    }
}
