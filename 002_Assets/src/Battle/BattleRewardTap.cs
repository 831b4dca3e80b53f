/*
 * A click sends BattleReward.TapScreen, which BattleResult's listenTap handles.
 */
using UnityEngine;

public class BattleRewardTap : MessageBehaviour
{
	void Start () {
		
	}

	void Update () {
	
	}

    void OnClick()
    {
        Messenger.SendToListeners(new Message("BattleReward.TapScreen", (string)null));
    }
}
