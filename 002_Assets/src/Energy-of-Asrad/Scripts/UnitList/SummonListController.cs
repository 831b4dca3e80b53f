/*
 * Links messenger messages to the lottery draw. "Summon.Submit" starts the MemberLotteryDrawBox
 * request coroutine with the lottery carried in the message. "CommonUI.UpdateInfo" is passed on as
 * "Summon.RefreshCostContent" so the cost panels redraw. Both listeners are added in OnAwake and
 * removed in OnDestroy.
 */
using UnityEngine;
using Velnelix.ServerAccess;
using Velnelix;

public class SummonListController : MessageBehaviour
{
    public MemberLotteryDrawBox apiMemberLotteryBox;

    protected override void OnAwake()
    {
        Messenger.RegisterListener(new Listener("Summon.Submit", gameObject, "summonSubmit"));
        Messenger.RegisterListener(new Listener("CommonUI.UpdateInfo", gameObject, "updateInfo"));
    }
    
    void Start()
    {
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("Summon.Submit", gameObject);
        Messenger.RemoveListener("CommonUI.UpdateInfo", gameObject);
    }

    private void summonSubmit(ObjectMessage objMsg)
    {
        // ここで、ガシャを実行する
        DataLotteryList.DataLottery lotteryList = (DataLotteryList.DataLottery)objMsg.obj;
        StartCoroutine(apiMemberLotteryBox.request(new object[] { lotteryList }));
    }

    private void updateInfo()
    {
        Messenger.SendToListeners(new Message("Summon.RefreshCostContent", string.Empty), null);
    }
}
