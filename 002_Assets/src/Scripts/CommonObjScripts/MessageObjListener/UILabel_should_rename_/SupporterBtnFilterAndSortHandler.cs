/*
 * Reuses the filter-and-sort status display under Supporter message names; its OnEnable replaces
 * the base registration rather than adding to it.
 */
using UnityEngine;

public class SupporterBtnFilterAndSortHandler : BtnFilterAndSortHandler {

	protected override void OnEnable(){
		if(msgRegHelper == null){
			msgRegHelper = new MessageRegisterHelper(null);
		}
		msgRegHelper.register(new Listener(
			"Supporter.UpdateStatusLabel", gameObject, new Listener.Callback(HdrUpdateStatusLabel)));
	}

	protected override void Ready(){
		MessageManager.Instance.SendToListeners(new Message("Supporter.ButtonIsReady", string.Empty),null);
	}
}
