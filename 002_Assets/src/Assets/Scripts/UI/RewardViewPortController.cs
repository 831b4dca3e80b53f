/*
 * Slides the reward view with its TweenPosition when BattlePvp.PvpPartySelectReward arrives: after
 * a reset, true plays the tween forward and false plays it in reverse.
 */
using UnityEngine;

[RequireComponent(typeof(TweenPosition))]
public class RewardViewPortController : MessageBehaviour
{
    private TweenPosition twPosison;

    // Use this for initialization
    private void Start()
    {
        twPosison = gameObject.GetComponent<TweenPosition>();
    }

    // Update is called once per frame
    private void Update()
    {

    }

    private void OnEnable()
    {
        // Listens only while enabled, alongside RewardPanelController, on the same message that
        // RewardShow buttons send.
        Messenger.RegisterListener(new Listener("BattlePvp.PvpPartySelectReward", gameObject, "listionReward"));
    }

    private void OnDisable()
    {
        Messenger.RemoveListener("BattlePvp.PvpPartySelectReward", gameObject);
    }

    private void listionReward(ObjectMessage msg)
    {
        bool bl_show = (bool)msg.obj;

        twPosison.Reset();

        if (bl_show)
        {
            twPosison.PlayForward();
        }
        else
        {
            twPosison.PlayReverse();
        }
    }
}
