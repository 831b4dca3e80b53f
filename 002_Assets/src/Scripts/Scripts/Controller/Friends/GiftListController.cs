/*
 * Fills giftRoot with one prefabOneFriendGift row per gift on FriendGiftList.Init and empties it
 * on Clear. On Delete it animates out the row whose OneFriendGift reports the given member id.
 * Messages are not filtered by GameObject name, so every registered instance reacts to them.
 */
using UnityEngine;
using System.Collections.Generic;

public class GiftListController : MessageBehaviour {
	
	public GameObject	prefabOneFriendGift;
	public GameObject	giftRoot;

	public class ListFriendGift : List<DataFriendGiftList.DataFriendGift> {
	}
	
	protected override void OnAwake() {
		this.registerListener();
	}
	
	private void OnDestroy() {
		this.unregisterListener();
	}
	
	private void registerListener() {
		this.Messenger.RegisterListener( new Listener("FriendGiftList.Init"		, this.gameObject, "msgInit"));
		this.Messenger.RegisterListener( new Listener("FriendGiftList.Clear"	, this.gameObject, "msgClear"));
		this.Messenger.RegisterListener( new Listener("FriendGiftList.Delete"	, this.gameObject, "msgDelete"));
	}
	
	private void unregisterListener() {
		this.Messenger.RemoveListener( "FriendGiftList.Init", this.gameObject);
		this.Messenger.RemoveListener( "FriendGiftList.Clear", this.gameObject);
		this.Messenger.RemoveListener( "FriendGiftList.Delete", this.gameObject);
	}

	private void msgInit(ObjectMessage m) {
		ListFriendGift list = (ListFriendGift)m.obj;
		if( list != null) {
			     
			GameObject obj			= null;
			Vector3 pos				= Vector3.zero;
			Vector3 scale			= Vector3.zero;
			
			foreach (DataFriendGiftList.DataFriendGift dataGift in list) {
				obj = (GameObject)GameObject.Instantiate(this.prefabOneFriendGift);
				// The prefab's own local position and scale are read before reparenting and
				// restored afterwards. Assigning transform.parent keeps the world transform, so
				// without this step the local values would change.
				pos = obj.transform.localPosition;
				scale = obj.transform.localScale;
				obj.transform.parent		= this.giftRoot.transform;
				obj.transform.localPosition = pos;
				obj.transform.localScale    = scale;
				obj.SendMessage("eventSetup", dataGift);
			}
			// Grid layout runs right after the rows are added. If there is no UIGrid, this step is
			// skipped.
			UIGrid uiGrid = this.giftRoot.GetComponent<UIGrid>();
			if(uiGrid != null) {
				uiGrid.Reposition();
			}
		}
	}
	
	private void msgClear(Message m) {
		foreach( Transform t in this.giftRoot.transform) {
			Destroy(t.gameObject);
		}
	}
	
	/// <summary>
	/// MessageValue is taken as the member id of the gift row to remove.
	/// </summary>
	private void msgDelete(Message m) {
		this.deleteOneGift(m.MessageValue);
	}
	
	private GameObject findGiftGameObj(string memberId) {
		OneFriendGift	script = null;
		foreach( Transform t in this.giftRoot.transform) {
			script = t.GetComponent<OneFriendGift>();
			if(script != null && script.getMemberId() == memberId) {
				return t.gameObject;
			}
		}
		return null;
	}
	
	private void deleteOneGift(string memberId) {
		GameObject obj = this.findGiftGameObj(memberId);
		UITools.effectDeleteListItem(obj, this.giftRoot, this.gameObject,	"deleteAnimFinished");
	}

    
	private void deleteAnimFinished(TweenScale script) {
		if(script != null) {
			Destroy(script.gameObject);
		}
	}

}
