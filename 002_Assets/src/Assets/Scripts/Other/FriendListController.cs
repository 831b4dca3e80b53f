/*
 * Builds and maintains a list of friend rows in response to messenger messages. Each handler
 * checks a name carried in the message against this GameObject's name, so several lists can share
 * the same message keys and only the named one reacts. Init clears the rows under friendRoot,
 * creates one prefabOneFriend per member, passes the member to the row through SendMessage, and
 * flags a grid reposition that Update carries out. Delete finds the row whose OneFriend reports
 * the given member id and hands it to UITools.effectDeleteListItem, with deleteAnimFinished as the
 * callback that destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendListController : MessageBehaviour {
	public GameObject prefabOneFriend;
	/// <summary>
	/// Parent of every row. Appear and Disappear toggle it, Clear empties it, and its UIGrid, if
	/// present, lays the rows out.
	/// </summary>
	public GameObject friendRoot;
	public GameObject prefabNormalButtons;
	public GameObject prefabWaitingButtons;
	public GameObject prefabRequestingButtons;

#region declarations
	public interface IDataOneMember {
		OneFriend.EnumFriendType getFriendType();
		string getMemberId();
		string getMemberLevel();
		string getMemberName();
	}

	public class DataMemberList : List<IDataOneMember> {
	}
	
	public class DataOneMember : IDataOneMember {
		public string member_id = string.Empty;
		public string member_level = string.Empty;
		public string member_name = string.Empty;
		public string shop_type = string.Empty;
		public string shop_element_type = string.Empty;
		public OneFriend.EnumFriendType friendType = OneFriend.EnumFriendType.Normal;

		public OneFriend.EnumFriendType getFriendType() {
			return friendType;
		}
		public string getMemberId() {
			return member_id;
		}
		public string getMemberLevel() {
			return member_level;
		}
		public string getMemberName() {
			return member_name;
		}
		public string getShopType() {
			return shop_type;
		}
		public string getShopElement() {
			return shop_element_type;
		}
		/// <summary>
		/// Copies the member fields of a profile. A null profile leaves every field as it was, and
		/// friendType is not touched here, so it stays Normal unless it is set directly.
		/// </summary>
		public void copyFrom(DataPersonProfile.Profile dataProfile) {
			if(dataProfile !=null) {
				this.member_id = dataProfile.member.member_id;
				this.member_level = dataProfile.member.member_level;
				this.member_name = dataProfile.member.member_name;
				this.shop_type = dataProfile.member.shop_type;
				this.shop_element_type = dataProfile.member.shop_element_type;
			}
		}
	}

	/// <summary>
	/// Payload of FriendList.Init. gameObjName picks the target list by GameObject name, and
	/// memberList supplies the rows.
	/// </summary>
	public class DataInitFriendList {
		public DataMemberList memberList = null;
		public string gameObjName = string.Empty;
	}

	private DataMemberList members = null;
#endregion
	
	/// <summary>
	/// Set by setupUIs and consumed by the next Update, which clears it before repositioning so the
	/// grid is laid out once per Init.
	/// </summary>
	private bool repositionNow = false;
	private MessageRegisterHelper msgRegisterHelper = null;
	
	protected override void OnAwake() {
		this.registerListener();
	}
	
	private void OnDestroy() {
		this.unregisterListener();
	}
	
	private void registerListener() {
		// The helper records each registration so that unregisterListener can remove them all with
		// one call on destroy.
		this.msgRegisterHelper = new MessageRegisterHelper(this.Messenger);		
		this.msgRegisterHelper.register( new Listener("FriendList.Init",		this.gameObject, "msgInit"));
		this.msgRegisterHelper.register( new Listener("FriendList.Appear",		this.gameObject, "msgAppear"));
		this.msgRegisterHelper.register( new Listener("FriendList.Disappear",	this.gameObject, "msgDisappear"));
		this.msgRegisterHelper.register( new Listener("FriendList.Clear",		this.gameObject, "msgClear"));
		this.msgRegisterHelper.register( new Listener("FriendList.Delete",		this.gameObject, "msgDelete"));
	}
	
	private void unregisterListener() {
		this.msgRegisterHelper.unregisterAll();
	}

	void Update() {
		if(this.repositionNow) {
			this.repositionNow = false;
			this.doGridReposition(this.friendRoot);
		}
	}
	
	private void msgInit(ObjectMessage m) {
		if(m.obj !=null) {
			DataInitFriendList initData = (DataInitFriendList)m.obj;
			if(this.gameObject.name == initData.gameObjName) {
				// Existing rows are cleared first, so a repeated Init replaces the list instead of
				// adding to it.
				this.clearUIs();
				this.setupUIs(initData.memberList);
			}
		}
	}
	
	private void msgAppear(Message m) {
		if(this.gameObject.name == m.MessageValue) {
			this.friendRoot.SetActive(true);
		}
	}
	
	private void msgDisappear(Message m) {
		if(this.gameObject.name == m.MessageValue) {
			this.friendRoot.SetActive(false);
		}
	}
	
	private void msgClear(Message m) {
		if(this.gameObject.name == m.MessageValue) {
			this.clearUIs();
		}
	}
	
	private void msgDelete(Message m) {
		// The value must have the form listName;memberId, for example FriendList1;1024. A value
		// without a semicolon has no second element, and the index lookup throws.
		string[] gameObjMemberId = m.MessageValue.Split(';');
		string gameObjName = gameObjMemberId[0];
		string memberId = gameObjMemberId[1];
		if(this.gameObject.name == gameObjName) {
			this.deleteOneFriend(memberId);
		}
	}
	
	private void clearUIs() {
		// Unity's Destroy takes effect at the end of the frame, so the children can still be
		// enumerated safely during this loop.
		foreach( Transform t in this.friendRoot.transform) {
			Destroy(t.gameObject);
		}
	}
	
	private void setupUIs(DataMemberList srcData) {
		this.members = srcData;
		GameObject obj = null;
		foreach(IDataOneMember oneMember in this.members ) {
			obj = (GameObject)GameObject.Instantiate(this.prefabOneFriend);
			if(obj!=null) {
				// Each row gets this controller's own local position and scale after reparenting.
				// If friendRoot has a UIGrid, the later reposition sets the position again.
				Vector3 pos = this.gameObject.transform.localPosition;
				Vector3 scale = this.gameObject.transform.localScale;
				
				obj.SendMessage("eventSetup"	, oneMember);
				obj.transform.parent		= this.friendRoot.transform;
				obj.transform.localPosition = pos;
				obj.transform.localScale	= scale;
			}
		}
		this.repositionNow = true;
	}
	
	private void doGridReposition(GameObject gameObj) {
		if(gameObj != null) {
			UIGrid uiGrid = gameObj.GetComponent<UIGrid>();
			if(uiGrid != null) {
				uiGrid.Reposition();
			}
		}
	}
	
	private GameObject getMemberGameObj(string memberId) {
		OneFriend	script = null;
		foreach( Transform t in this.friendRoot.transform) {
			script = t.GetComponent<OneFriend>();
			if(script != null && script.getMemberId() == memberId) {
				return t.gameObject;
			}
		}
		return null;
	}
	
	private void deleteOneFriend(string memberId) {
		GameObject obj = this.getMemberGameObj(memberId);
		// obj is null when no row has this member id. This GameObject and the method name
		// deleteAnimFinished are passed as the completion target.
		UITools.effectDeleteListItem(obj, this.friendRoot, this.gameObject,	"deleteAnimFinished");
	}

	private void deleteAnimFinished(TweenScale script) {
		if(script != null) {
			Destroy(script.gameObject);
		}
	}

}
