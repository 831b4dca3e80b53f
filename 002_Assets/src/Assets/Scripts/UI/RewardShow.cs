using UnityEngine;

/// <summary>
/// ボタン・アタッチで使用する
/// </summary>
public class RewardShow : MessageBehaviour
{
    /// <summary>
    /// Sent as a boxed bool; receivers cast msg.obj to bool, so this must stay a bool.
    /// </summary>
    public bool isShow = true;

    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {

    }

    private void OnClick()
    {
        Messenger.SendToListeners(new ObjectMessage("BattlePvp.PvpPartySelectReward", isShow));
    }

}
