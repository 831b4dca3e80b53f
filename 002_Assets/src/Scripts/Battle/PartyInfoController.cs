/*
 * Shows and hides the two pre-battle panels, which give each side's member name, level, honor,
 * win-loss record and leader icon. SetPartyInfo fills one side's view, and ShowPartyInfo plays
 * every child tween forward. ClosePartyInfo plays them back, then after a second shows the skip
 * button and hides the root. Awake builds the side-to-view map, so SetPartyInfo works only after
 * Awake has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Pelsaza.Battle
{
public class PartyInfoController : MonoBehaviour
{
    public GameObject backgroundGO;
    public GameObject battleStartGO;
    public GameObject playerPartyInfoGO;
    public GameObject enemyPartyInfoGO;
    public GameObject rootGO;
    public GameObject buttonSkipBattleGO;
    public PartyInfoView playerPartyInfoView;
    public PartyInfoView rivalPartyInfoView;

    private Dictionary<PartySide, PartyInfoView> partyInfoViews = new Dictionary<PartySide, PartyInfoView>();

    public enum PartySide
    {
        Player,
        Rival
    }

    void Awake()
    {
        partyInfoViews[PartySide.Player] = playerPartyInfoView;
        partyInfoViews[PartySide.Rival] = rivalPartyInfoView;
    }

    public void ShowPartyInfo()
    {
        PlayChildrenTweeners(playerPartyInfoGO);
        PlayChildrenTweeners(enemyPartyInfoGO);
    }

    /// <summary>
    /// The background and panel tweens reverse together, and the skip button appears only after the
    /// one-second wait.
    /// </summary>
    public IEnumerator ClosePartyInfo()
    {
        backgroundGO.GetComponent<UITweener>().PlayReverse();
        PlayChildrenTweeners(playerPartyInfoGO, true);
        PlayChildrenTweeners(enemyPartyInfoGO, true);
        battleStartGO.SetActive(false);
        yield return new WaitForSeconds(1);
        buttonSkipBattleGO.SetActive(true);
        rootGO.SetActive(false);
    }

    private void PlayChildrenTweeners(GameObject go, bool isReverse = false)
    {
        UITweener[] tweeners = go.GetComponentsInChildren<UITweener>();
        foreach(UITweener tweener in tweeners)
        {
            if(isReverse)
            {
                tweener.PlayReverse();
            }else
            {
                tweener.PlayForward();
            }
        }
    }

    public void SetPartyInfo(PartySide partySide, DataBattlePvp.Info info, string leaderUnitId)
    {
        PartyInfoView view = partyInfoViews[partySide];
        // The icon loads in its own coroutine, so the labels below are filled before it finishes.
        StartCoroutine(view.unitIconHandler.setUnitIcon(leaderUnitId, "0"));
        view.memberName.text = info.member_name;
        view.memberLevel.text = "Lv. " + info.member_level;
        view.honor.text = DataMasterHonorList.GetDisplayName(info.honor_level);
        view.honorMarkView.SetHonorMark(info.honor_level);
        // The localized format receives the won count first, then the lost count.
        view.record.text = string.Format(Localization.instance.Get("Sc_party_select_lbl_value_count"), info.pvp_won_count, info.pvp_lost_count);
    }
}
}
