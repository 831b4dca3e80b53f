/*
 * Carousel button for the PvP entrance that adds a level gate and a ticket check. Below the
 * required level, it turns grey on each broadcast, shows its lock when CommonUI.UpdateInfo
 * arrives, and a click only opens the level dialog. Otherwise a click enters
 * sc_battle_pvp_entrance directly, or, with no tickets, opens the not-enough dialog, whose
 * purchase success then enters it.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Velnelix.ServerResponse;
using static Battle.PvP.Ticket;
using Battle.PvP;

public class TopScrollBtnBattleTowerHandler : TopScrollButtonHandler
{
    protected UISprite spriteLock;

    private void Awake()
    {
        spriteLock = transform.Find("Lock").gameObject.GetComponent<UISprite>();
        MessageManager.Register("CommonUI.UpdateInfo", gameObject, HdrUpdateLevel);
    }

    private void OnDestroy()
    {
        MessageManager.Remove("CommonUI.UpdateInfo", gameObject);
    }

    protected override void Start()
    {
        base.Start();
        UIEventListener ls = gameObject.AddComponent<UIEventListener>();
        ls.onClick += this.OnClickBattleTower;
    }

    protected override void UpdateStateFromBroadcast()
    {
        base.UpdateStateFromBroadcast();
        if (!GameSettingChecker.CheckPvpRequiredLevel())
        {
            // Runs after the base shading, so this fixed grey replaces the distance-based
            // brightness.
            sprite.color = new Color(0.4f, 0.4f, 0.4f); // マスクするよ
        }
    }
    
    // ボタンの状態を更新
    private void UpdateButtonStatus()
    {
        // ロックをするかしないか
        spriteLock.gameObject.SetActive(!GameSettingChecker.CheckPvpRequiredLevel());
    }

    /// <summary>シーン変更</summary>
    void ChangeScene()
    {
        MessageManager.Instance.SendToListeners(new Message("Scene.Change", "sc_battle_pvp_entrance"));
    }
    
    /// <summary>チケット不足ダイアログ</summary>
    void ShowTicketNotEnough()
    {
        NotEnoughHandler.Show(gameObject, "dialog_usual", null, null, this.OnBuyTicketSuccess, null, null);
    }

    IEnumerator OnBuyTicketSuccess(ResponseData respData)
    {
		// Waiting zero seconds moves the scene change to a later frame instead of running it
		// inside the purchase callback.
		yield return new WaitForSeconds(0);
        ChangeScene();
    }

    /// <summary>ボタンクリックイベント</summary>
    void OnClickBattleTower(GameObject gameObj)
    {
        if (!GameSettingChecker.CheckPvpRequiredLevel())
        {
            Dialog.ShowLevelNotEnough(0, null);
            return;
        }

        if (MemberMe.instance.pvpTicketCount <= 0)
        {
            ShowTicketNotEnough();
        }
        else
        {
            ChangeScene();
        }
    }

    void HdrUpdateLevel(Message msg)
    {
        UpdateButtonStatus();
    }
}
