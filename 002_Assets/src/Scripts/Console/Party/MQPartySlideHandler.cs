/*
 * One party page in the slider: it holds a Party, child unit icons, and labels for the cost and
 * the leader skill. OnAwake sorts the icons by GameObject name and gives each one an
 * MQPartyUnitIconHandler whose order is its sorted position, so the icon names decide the party
 * positions. draw fills the labels and icons and makes sure an icon is selected; refresh only
 * updates the labels after edits made by the editor. Every cursor move broadcasts
 * "Party.Editor.PartyMemberUnitIconCursorDidChange", whether it comes from a click, from draw or
 * from SelectedNextPartyUnit, so the editor can update the remove button and the list darkening.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class MQPartySlideHandler : MessageBehaviour
{
    #region UI

    public UILabel mainPartyMark;
    public UILabel costLabel;
    public UILabel leaderSkillName;
    public UILabel leaderSkillDescription;
    public PartySkillMarquee skillMarquee;
    public UISprite costBackground;

    /// <summary>
    /// Printed width of the leader-skill name above which VerifyCostBar narrows the cost
    /// background.
    /// </summary>
    private float leaderSkillLabelDefaultSize = 260f;
    /// <summary>
    /// Replaced in OnAwake by the cost background sprite's actual width.
    /// </summary>
    private float costBackgroundDefaultWidth  = 166f;

    #endregion

    #region instance vars

    Party mParty;
	Member member;
	List<PartyIconHandler> unitIconControllers = new List<PartyIconHandler>();

	#endregion

    public Party party { get { return mParty; } }


    public void SetParty(Party p) { mParty = p; }


    #region MonoBehaviour


    protected override void OnAwake () 
	{
		// Source of maxCost shown in the cost label.
		member = new Member();
		unitIconControllers.AddRange(gameObject.GetComponentsInChildren<PartyIconHandler>());
        // string.Compare orders names as text, not by number, so a name ending in "10" sorts
        // before one ending in "2".
        unitIconControllers.Sort(
            (PartyIconHandler a, PartyIconHandler b) => {
                return string.Compare(a.gameObject.name, b.gameObject.name);
            }
        );

        foreach (PartyIconHandler item in unitIconControllers)
        {
            MQPartyUnitIconHandler mcc = item.gameObject.AddComponent<MQPartyUnitIconHandler>();
            // IndexOf after sorting gives 0 for the first icon; order 0 is the position the editor
            // never clears.
            mcc.order = unitIconControllers.IndexOf(item);
        }

        costBackgroundDefaultWidth = costBackground.width;
	}


	void OnEnable()
	{
		// The click listener follows the enabled state, so only enabled slides react to icon
		// clicks.
		registListers();
	}


	void OnDisable()
	{
		unregistListers();
	}


	// MEMO: ここから下は重要な部分

	void registListers()
	{
        Messenger.RegisterListener(new Listener("Party.Editor.OnClickPartyUnitIcon", gameObject, "OnClickPartyUnitIcon"));
	}


	void unregistListers()
	{
        Messenger.RemoveListener("Party.Editor.OnClickPartyUnitIcon", gameObject);
	}



	public IEnumerator draw()
	{
		// Drawing starts 0.3 seconds after the coroutine begins.
		yield return new WaitForSeconds(0.3f);

		// An over-budget total is wrapped in NGUI colour markup for red. Example: total 110 with
		// maxCost 100 shows "[FF0000]110[-]/100".
		if (mParty.totalCost > member.maxCost)
		{
			costLabel.text = String.Format("[FF0000]{0}[-]/{1}", mParty.totalCost, member.maxCost);
		}
		else
		{
			costLabel.text = String.Format("{0}/{1}", mParty.totalCost, member.maxCost);
		}

		// memberList[0] feeds the skill labels. If that unit is missing or has id 0 or less, the
		// labels keep their previous text.
		MemberUnit mu = mParty.memberList[0];
		if (mu != null && mu.id > 0)
		{ 
			leaderSkillName.text = (string.IsNullOrEmpty(mu.leaderSkillName)) ? Localization.instance.Get("sc_common_text_leaderskill_content") : mu.leaderSkillName;
			leaderSkillDescription.text = (string.IsNullOrEmpty(mu.leaderSkillDescription)) ? string.Empty : mu.leaderSkillDescription;
			skillMarquee.SetTween(false);
		}

		VerifyCostBar();

		SetMemberInParty();
	}



    // パーティ表示
    void SetMemberInParty()
    {
        int selectUnitIndex = -1;
        // Requires at least five icons and five memberList entries.
        for (int i = 0; i < 5; i++)
        {
            PartyIconHandler item = unitIconControllers[i];

            MemberUnit mu = mParty.memberList[i];

            if (mu != null)
            {
                item.SetMemberUnit(mu);
                item.isViewableCost = true;
            }
            else
            {
                StartCoroutine(item.ToBlank(false));
            }

            // A selected icon re-broadcasts the cursor change so the editor recomputes its state
            // for this page.
            if (item.selected)
            {
                selectUnitIndex = i;
                Messenger.SendToListeners(new ObjectMessage("Party.Editor.PartyMemberUnitIconCursorDidChange", item.gameObject));
            }
        }

        // リーダーが選ばれてない状態でパーティ呼び出しの場合
        if (selectUnitIndex == -1)
        {
            var firstUnit = unitIconControllers[0];
            // The first icon is selected when none was.
            firstUnit.selected = true;
            Messenger.SendToListeners(new ObjectMessage("Party.Editor.PartyMemberUnitIconCursorDidChange", firstUnit.gameObject));
        }
    }

    public void refresh()
    {
        // Unlike draw, this never colours an over-budget cost red. It also shows "no skill" when
        // there is no valid unit at position 0.
        costLabel.text = String.Format("{0}/{1}", mParty.totalCost, member.maxCost);
        leaderSkillName.text = "no skill";

        var mu = mParty.memberList[0];
        if (mu != null && mu.id > 0)
        {
            leaderSkillName.text = (string.IsNullOrEmpty(mu.leaderSkillName)) ? Localization.instance.Get("sc_common_text_leaderskill_content") : mu.leaderSkillName;
            // The marquee is reset only when the description text actually changes.
            bool needResetScroll = false;
            if (leaderSkillDescription.text != mu.leaderSkillDescription)
            {
                needResetScroll = true;
            }
			leaderSkillDescription.text = (string.IsNullOrEmpty(mu.leaderSkillDescription)) ? string.Empty : mu.leaderSkillDescription;
            if (needResetScroll) skillMarquee.SetTween(false);
        }

        VerifyCostBar();
    }

    public PartyIconHandler SelectedUnitIconController
    {
        // Returns the first selected icon in sorted order, or null when none is selected.
        get { 
            foreach (PartyIconHandler item in unitIconControllers)
            {
                if (item.selected)
                {
                    return item;
                }
            } 
            return null;
        }
    }

    /// <summary>
    /// コマンドメニューによって、次のスロットに移動する場合、使用する。
    /// </summary>
    public void SelectedNextPartyUnit()
    {
        // Moves the selection one icon forward. If the last icon was selected, or none was, the
        // first icon is selected. Example: with five icons, index 2 goes to index 3 and index 4
        // goes to index 0.
        int pos = 0;
        bool currCursor = false;
        foreach (PartyIconHandler item in unitIconControllers)
        {
            if (currCursor)
            {
                item.selected = true;
                Messenger.SendToListeners(new ObjectMessage("Party.Editor.PartyMemberUnitIconCursorDidChange", item.gameObject));
                return;
            }
            if (item.selected)
            {
                item.selected = false;
                currCursor = true;
            }
            pos++;
        }
        unitIconControllers[0].selected = true;
        Messenger.SendToListeners(new ObjectMessage("Party.Editor.PartyMemberUnitIconCursorDidChange", unitIconControllers[0].gameObject));
    }



    private void OnClickPartyUnitIcon(ObjectMessage m)
    {
        // Every enabled slide gets every icon click. A slide that does not own the clicked icon
        // deselects all of its icons.
        foreach (PartyIconHandler icon in unitIconControllers)
        {
            if (icon.gameObject == (GameObject)m.obj)
            {
                icon.selected = true;
                Messenger.SendToListeners(new ObjectMessage("Party.Editor.PartyMemberUnitIconCursorDidChange", icon.gameObject));
            }
            else
            {
                icon.selected = false;
            }
        }
    }



    private void VerifyCostBar()
    {
        if (leaderSkillName.printedSize.x > leaderSkillLabelDefaultSize)
        {
            // Narrows the background by the overflow. Example: with a default width of 166 and a
            // name printed 300 wide, the width becomes 166 − (300 − 260) = 126.
            costBackground.width = (int)costBackgroundDefaultWidth - (int)(leaderSkillName.printedSize.x - leaderSkillLabelDefaultSize);
        }
        else
        {
            costBackground.width = (int)costBackgroundDefaultWidth;
        }
    }
    #endregion
}
