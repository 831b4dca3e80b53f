/*
 * On click, sends dataLottery as an object message named messageName. Nothing is sent while
 * dataLottery is null.
 */
using UnityEngine;


[RequireComponent (typeof(UIButton))]
public class SummonButtonMessageHandler : MessageOptionBaseHandler {

	[HideInInspector]
	public DataLotteryList.DataLottery dataLottery;

	void OnClick(){
		if (dataLottery == null) {
			return;
		}
		
		Messenger.SendToListeners(new ObjectMessage(messageName, dataLottery));
	}
}
