/*
 * Drives the gift page through its network requests and feeds the results to the
 * GiftListController required on the same GameObject. A RequestList message runs the gift-list
 * request. On success it posts ListIsDirty, which this component handles itself by posting Clear
 * and then an Init built from the gift list held in LocalStorage. A Collect message runs the
 * receive-gift request for the friend id in the message value. On success it posts Delete, so the
 * list drops that row.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(GiftListController))]
public class GiftPageController : MessageBehaviour {

	public FriendGiftList	wwwGiftList;
	public FriendReceiveGift wwwReceiveGift;

	protected override void OnAwake () {
		this.registerListener();
	}
	
	private void OnDestroy() {
		this.unregisterListener();
	}
	
	private void registerListener() {
		this.Messenger.RegisterListener( new Listener("FriendGiftList.RequestList"	,this.gameObject, "msgRequestGiftList"));
		this.Messenger.RegisterListener( new Listener("FriendGiftList.Collect"		,this.gameObject, "msgCollectGift"));
		this.Messenger.RegisterListener( new Listener("FriendGiftList.ListIsDirty"	,this.gameObject, "msgListIsDirty"));
	}

	private void unregisterListener() {
		this.Messenger.RemoveListener( "FriendGiftList.RequestList", this.gameObject);
		this.Messenger.RemoveListener( "FriendGiftList.Collect", this.gameObject);
		this.Messenger.RemoveListener( "FriendGiftList.ListIsDirty", this.gameObject);
	}
	
	private void msgRequestGiftList(Message m) {
		this.StartCoroutine( this.requestGiftList( new CommDelegate.FuncVoid(this.onRequestGiftListSuccess)));
	}

	private void msgCollectGift(Message m) {
		this.StartCoroutine( this.requestReceiveGift(m.MessageValue));
	}
	
	private void msgListIsDirty(Message m) {
		this.refreshGiftList();
	}

	IEnumerator requestGiftList(CommDelegate.FuncVoid callbackSuccess) {
		if(this.wwwGiftList != null) {
			// Waits for the nested request coroutine to finish before reading its success flag.
			yield return StartCoroutine( this.wwwGiftList.request());
			if(this.wwwGiftList.success && callbackSuccess != null) {
				callbackSuccess();
			}
		}
	}
		
	IEnumerator requestReceiveGift(string friendId) {
		if(this.wwwReceiveGift != null) {
			yield return StartCoroutine( this.wwwReceiveGift.request(friendId));
			if(this.wwwReceiveGift.success) {
				// This friendId is the same key that GiftListController uses to find the row to
				// remove.
				this.Messenger.SendToListeners( new Message("FriendGiftList.Delete", friendId));
				UITools.displayMessageWindow(this.Messenger, "Receive gift success.");
			}
		}
	}

	private void onRequestGiftListSuccess() {
		this.Messenger.SendToListeners( new Message("FriendGiftList.ListIsDirty", string.Empty));
	}

	private void refreshGiftList() {
		// Clear is posted before Init so the rebuilt rows do not pile onto the old ones.
		this.Messenger.SendToListeners( new Message("FriendGiftList.Clear", string.Empty));
		this.createGiftList();
	}

	private void createGiftList() {
		DataFriendGiftList giftList = LocalStorage<DataFriendGiftList>.LoadFromJson();
		GiftListController.ListFriendGift sendList = new GiftListController.ListFriendGift();
		foreach (DataFriendGiftList.DataFriendGift eachGift in giftList.items) {
			sendList.Add(eachGift);
		}
		this.Messenger.SendToListeners( new ObjectMessage("FriendGiftList.Init", sendList));
	}
	
}
