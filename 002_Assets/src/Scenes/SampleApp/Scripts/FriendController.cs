using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// フレンド
/// </summary>
public class FriendController : MessageBehaviour {
	public enum FriendControlType{
		GotoFriend,//write down friend's ID  try to find and goto the his basement
		Patrol,// patrol friend
		FindFriend,// start the finding friend
	};
	
	public enum FriendListType{
		None,
		OwnFriendList,
		RequestingList,// friend have request me
		WaitingPerson,// i want request other person
	};

	/// <summary>
	/// Picks which timestamps ResetRefashTime writes; All writes all three.
	/// </summary>
	public enum RefashType {
		All,
		FriendList,
		WaitList,
		RequestList,
	}

	/// <summary>
	/// PlayerPrefs key that CheckCanPatrol parses as a DateTime; this class only reads it.
	/// </summary>
	public const string GET_LASTTIME_KEY = "GET_LASTTIME_KEY";
	
	/// <summary>
	/// refash limit 10 minutes per time
	/// </summary>
	static float lastRefashFriendListTime = 0;
	/// <summary>
	/// Seconds of Time.realtimeSinceStartup. Starting at 0 means a check made 30 seconds after
	/// launch returns false, unless ResetRefashTime(true) was called first.
	/// </summary>
	static float lastRefashWaitListTime = 0;
	static float lastRefashRequestListTime = 0;

	static int friendWaitCount;

	/// <summary>
	/// Reading this property has a side effect: a true result stamps the current time, so an
	/// immediate second read returns false for the next 600 seconds.
	/// </summary>
	public static bool CanRefashFriendListTime{
		get{
			if( (Time.realtimeSinceStartup - lastRefashFriendListTime) < 600)
				return false;
			else{
				lastRefashFriendListTime = Time.realtimeSinceStartup;
				return true;
			}
		}
	}
	
	public static bool CanRefashWaitListTime{
		get{
			if( (Time.realtimeSinceStartup - lastRefashWaitListTime) < 600)
				return false;
			else{
				lastRefashWaitListTime = Time.realtimeSinceStartup;
				return true;
			}
		}
	}
	
	public static bool CanRefashRequestListTime{
		get{
			if( (Time.realtimeSinceStartup - lastRefashRequestListTime) < 600)
				return false;
			else{
				lastRefashRequestListTime = Time.realtimeSinceStartup;
				return true;
			}
		}
	}

	/// <summary>
	/// Negative values are clamped, so setting -1 stores 0.
	/// </summary>
	public static int FriendWaitCount{
		get{
			return friendWaitCount;
		}
		set{
			friendWaitCount = value;
			if( friendWaitCount < 0 )
				friendWaitCount = 0;
		}
	}
	
	/// <summary>
	/// reset the refash time delay
	/// </summary>
	public static void ResetRefashTime( bool ifResetToNotChange = false ,RefashType type_ = RefashType.All){
		float timeForMinsus10 = 0;
		if( ifResetToNotChange )
			timeForMinsus10 = 700;
		
		switch( type_ ){
		case RefashType.All:
			lastRefashFriendListTime = Time.realtimeSinceStartup - timeForMinsus10;
			lastRefashWaitListTime = Time.realtimeSinceStartup - timeForMinsus10;
			lastRefashRequestListTime = Time.realtimeSinceStartup - timeForMinsus10;
			break;
		case RefashType.FriendList:
			lastRefashFriendListTime = Time.realtimeSinceStartup - timeForMinsus10;
			break;
		case RefashType.WaitList:
			lastRefashWaitListTime = Time.realtimeSinceStartup - timeForMinsus10;
			break;
		case RefashType.RequestList:
			lastRefashRequestListTime = Time.realtimeSinceStartup - timeForMinsus10;
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// check the id is my friend
	/// </summary>
	/// <returns><c>true</c>, if I d was friend, <c>false</c> otherwise.</returns>
	/// <param name="memberId">Member identifier.</param>
	public static bool IsFriendID(string memberId)
	{
		// Linear scan of the cached friend list; a null list means "not a friend".
		var friends = CommData.FriendList;
		if (friends == null) {
			return false;
		}
		
		for (int i = 0; i < friends.items.Count; i++) {
			if (friends.items[i].member_id != memberId) {
				continue;
			}
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// is my friend's id
	/// </summary>
	/// <returns><c>true</c>, if I d was waiting the specified memberId, <c>false</c> otherwise.</returns>
	/// <param name="memberId">Member identifier.</param>
	public static bool IsWaitPersonID(string personID_,bool removeWaitingPerson = false)
	{
		var friends = CommData.FriendWaitingList;
		if (friends == null) {
			return false;
		}
		
		for (int i = 0; i < friends.items.Count; i++) {
			if (friends.items[i].member_id != personID_) {
				continue;
			}
			if( removeWaitingPerson )
				friends.items.RemoveAt(i);
			return true;
		}
		return false;
	}

	public static bool IsRequestingPersonID(string personID_){
		// Unlike the two checks above, this one reloads the list from LocalStorage on every call.
		var friends = LocalStorage<DataFriendRequestingPersons>.LoadFromJson();
		if (friends == null) {
			return false;
		}
		
		for (int i = 0; i < friends.items.Count; i++) {
			if (friends.items[i].member_id != personID_) {
				continue;
			}
			return true;
		}
		return false;}
	
	
	
	
	/// <summary>
	/// prefab of one friend
	/// </summary>
	public GameObject oneFriendItem;

	/// <summary>
	/// Static, so it outlives this component. It starts as GotoFriend, the first enum value.
	/// FindFriend and PatrolFriendOver set it, and GotoFriendBaseMent reads it.
	/// </summary>
	public static FriendControlType ifGoingFriend;

	#region UI buttons
	public GameObject backToBasementButton;//from friend list go to base ment
	public GameObject toRequestButton;//from wait list got to request
	public GameObject backToOwnFriendButton;// from request list go back to own friend list
	public GameObject toRequestbuttonInContent;//from wait list got to request
	public GameObject toWaitingButton;// from request list go to  waiting list
	#endregion
	/// <summary>
	///  own friend list
	/// </summary>
	public Transform ownFriendListTable;
	public UIDraggableCamera requestAndWaitFriendListCamera;
	public UIDraggableCamera ownFriendListCamera;
	/// <summary>
	///  request list / wait list
	/// </summary>
	public Transform requestAndWaitFriendListTable;

	/// <summary>
	/// player input the id
	/// </summary>
	public GameObject inputFriendID;
	public UILabel findFriendID;
	public UILabel findFriendDefault;
	private UISprite inputBackground;

	FriendListType currentType;
	public GameObject ownFriendGameObject;
	public GameObject requestAndWaitGameObject;

	/// <summary>
	/// player may have not enought friends that the id saved to send ask
	/// </summary>
	List<string> patrolFriendIDs = new List<string>();

	/// <summary>
	/// unit icons of patrol friends
	/// </summary>
	public SetUnitTexture[] patrolFriendIcons;
	UnitImageLoader[] imageLoaders;

	/// <summary>
	/// friends have
	/// </summary>
	public UILabel friendAmount;

	public GameObject btnPatrol;

	public GameObject labelPatrolOver;

	/// <summary>
	/// get friend list API
	/// </summary>
	Velnelix.ServerAccess.FriendList friendListAPI;
	
	/// <summary>
	/// get friend list API
	/// </summary>
	Velnelix.ServerAccess.FriendRequestingPersons FriendRequestingAPI;

	Velnelix.ServerAccess.FriendWaitingPersons FriendWaitingAPI;

	/// <summary>
	/// Hides the shared top UI for this screen; OnDestroy shows it again.
	/// </summary>
	protected override void OnAwake()
	{
		Messenger.SendToListeners(new Message("CommonUI.DisplayTopUI", "false"), null);
		Messenger.SendToListeners(new Message("Scene.TopCommonUIActive", "false"), null);
	}
	
	/// <summary>
	/// update the friend list timely
	/// </summary>
	System.Collections.IEnumerator UpdateFriendList(){
		if (friendListAPI != null) {
			yield return StartCoroutine(friendListAPI.request(null));
		}
	}
	
	void Start ()  {
		UIEventListener.Get(inputFriendID).onClick = clickFriendInput;
		UIInput inputField_  = inputFriendID.GetComponent<UIInput>();
		// Keeps the first UISprite under the input so clickFriendInput can whiten it.
		inputBackground = inputField_.GetComponentInChildren<UISprite>();
		
		friendListAPI = GetComponent<Velnelix.ServerAccess.FriendList>();
		FriendRequestingAPI = GetComponent<Velnelix.ServerAccess.FriendRequestingPersons>();
		FriendWaitingAPI = GetComponent<Velnelix.ServerAccess.FriendWaitingPersons>();
		
		Messenger.RegisterListener(new Listener("Friend.Find", gameObject, "FindFriend"));
		Messenger.RegisterListener(new Listener("Friend.RefreshPatrolList", gameObject, "CheckCanPatrol"));
		Messenger.RegisterListener(new Listener("Friend.Patrol", gameObject, "PatrolFriend"));	
		Messenger.RegisterListener(new Listener("Friend.Patroled", gameObject, "PatrolFriendOver"));	
		Messenger.RegisterListener(new Listener("Friend.RefreshFriendList", gameObject, "RefreshFriendList"));
		Messenger.RegisterListener(new Listener("Friend.RefreshRequestingPersons", gameObject, "RefreshRequestList"));
		Messenger.RegisterListener(new Listener("Friend.RefreshWaitingPersons", gameObject, "RefreshWaitingList"));
		Messenger.RegisterListener(new Listener("Friend.FriendListIsDirty", gameObject, "BacktoFriendList"));// the bell pressed
		Messenger.RegisterListener(new Listener("Friend.WaitingPersons", gameObject, "ChangeToWaiting"));
		Messenger.RegisterListener(new Listener("Friend.RequestList", gameObject, "ChangeToRequest"));
		Messenger.RegisterListener(new Listener("Profile.Display", gameObject, "GotoFriendBaseMent"));// check the profile of finding friend
		
		// Four loaders, matching the four patrol slots that CheckCanPatrol fills.
		imageLoaders = new UnitImageLoader[4];
		for (int i = 0; i < 4; i++) {
			GameObject child_ = new GameObject();
			child_.transform.parent = transform;
			imageLoaders[i] = child_.AddComponent<UnitImageLoader>();
			imageLoaders[i].iconType = UnitImageLoader.Size.Icon;
		}
		
		// currentType starts as None, so the guard in BacktoFriendList passes and the own-friends
		// tab opens first.
		BacktoFriendList(null);
	}
	
	
	
	/// <summary>
	/// Removes each of the eleven listeners registered in Start and restores the top UI hidden in
	/// OnAwake.
	/// </summary>
	void OnDestroy()
	{
		Messenger.SendToListeners(new Message("CommonUI.DisplayTopUI", "true"), null);
		Messenger.SendToListeners(new Message("Scene.TopCommonUIActive", "true"), null);	
		Messenger.RemoveListener("Friend.Find", gameObject);
		Messenger.RemoveListener("Friend.Patrol", gameObject);
		Messenger.RemoveListener("Friend.Patroled", gameObject);
		Messenger.RemoveListener("Friend.RefreshPatrolList", gameObject);
		Messenger.RemoveListener("Friend.RefreshFriendList", gameObject);
		Messenger.RemoveListener("Friend.RefreshRequestingPersons", gameObject);
		Messenger.RemoveListener("Friend.RefreshWaitingPersons", gameObject);
		Messenger.RemoveListener("Friend.FriendListIsDirty", gameObject);
		Messenger.RemoveListener("Friend.RequestList", gameObject);
		Messenger.RemoveListener("Friend.WaitingPersons", gameObject);
		Messenger.RemoveListener("Profile.Display", gameObject);
	}

	/// <summary>
	/// clear the defatult label
	/// and make background white user want to input
	/// </summary>
	/// <param name="obj">Object.</param>
	void clickFriendInput(GameObject obj){
		findFriendDefault.text = string.Empty;
		if( inputBackground != null ){
			inputBackground.color = Color.white;
		}
	}
	
	void FindFriend(Message m)
	{
		long id = 0;
		// Text that does not parse as a long shows a 1.5-second tip; "12a" is rejected. Accepted
		// input is sent as the typed text, not as the parsed number.
		if( !long.TryParse(findFriendID.text, out id ) ){
			MessageBox.Notice notice = new MessageBox.Notice();
			notice.contentLabel = Localization.instance.Get("friend_Please_Input_Tip");
			notice.duringTime = 1.5f;
			notice.Display();
			return;
		}
		
		// Set before the request so the resulting "Profile.Display" opens the invite dialog.
		ifGoingFriend = FriendControlType.FindFriend;
		PersonProfile.CreateRequest(findFriendID.text,false);
	}
	
	// check if my friend
	// if my friend ,go to member's bastion
	// if not my friend, ask for friend
	void GotoFriendBaseMent(Message m)
	{		
		// FindFriend opens the invite dialog for the profile stored in LocalStorage. GotoFriend
		// marks the profile as a friend's and changes scene to sc_basement. Patrol does nothing
		// here.
		if( ifGoingFriend == FriendControlType.FindFriend ){
			DataPersonProfile profile = LocalStorage<DataPersonProfile>.LoadFromJson();
			DataPersonProfile.Member member = profile.item.member;
			
			// 表示メッセージを作る
			MessageBox.FriendInviteConfirm msgBoxCtl = new MessageBox.FriendInviteConfirm();
			msgBoxCtl.memberName = member.member_name;
			msgBoxCtl.unitCode = member.unit_id;
			// Throws unless unit_level holds integer text.
			msgBoxCtl.unitLevel = int.Parse(member.unit_level);
			msgBoxCtl.OnConfirmButtonClicked = this.AskFriend;
			msgBoxCtl.Display();
			
		}else if( ifGoingFriend == FriendControlType.GotoFriend ){
			ProfileViewControl.currentProfileType = ProfileViewControl.ProfileType.Friend;
			Messenger.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", "sc_basement"), null);
		}
	}
	
	/// <summary>
	/// ask for friend
	/// </summary>
	public void AskFriend (){
		// Reloads the stored profile when the button is clicked, so the request goes to whichever
		// member's profile was saved last.
		DataPersonProfile profile = LocalStorage<DataPersonProfile>.LoadFromJson();
		FriendAsk.CreateRequest(profile.item.member.member_id);
	}
	
	/// <summary>
	/// check if can patrol
	/// yes,play an animation and destroy myself
	/// no, break
	/// </summary>
	/// <param name="m">M.</param>
	public void PatrolFriendOver(Message m)
	{
		
		// bool.Parse accepts "True" or "true"; any other text throws.
		bool ifCanPatrols = bool.Parse(m.MessageValue);

		// On failure the mode returns to FindFriend, so the next profile display opens the invite
		// dialog again.
		if( !ifCanPatrols ){
			ifGoingFriend = FriendControlType.FindFriend;
			return ;
		}
		var temp = new GameObject();
		var Anim = temp.AddComponent<PlayFriendsPatrol>();
		// The same list object is handed over. CheckCanPatrol later assigns a new list to the
		// field, so it does not change what the animation received.
		Anim.memberIDs = patrolFriendIDs;

		ifGoingFriend = FriendControlType.Patrol;
	}

	/// <summary>
	///  patrol friend need goto patrol anmiation scene
	///  goto basement when patrol friend over
	/// </summary>
	/// <param name="m">M.</param>
	public void PatrolFriend(Message m)
	{
		// Sends the IDs from the last CheckCanPatrol, or an empty list if it has not run yet.
		FriendPatrolTowns.CreateRequest(patrolFriendIDs);
	}

	/// <summary>
	/// refresh the list of friends
	/// </summary>
	/// <param name="obj">M.</param>
	void RefreshFriendList(Message m)
	{
		// Ignored unless the own-friends tab is current, so a late response does not overwrite
		// another tab.
		if (currentType != FriendListType.OwnFriendList)
			return;
		
		// Both list cameras are scrolled back to the top before the rows are rebuilt.
		requestAndWaitFriendListCamera.transform.localPosition = Vector3.zero;
		ownFriendListCamera.transform.localPosition = Vector3.zero;
		DataFriendList profile = LocalStorage<DataFriendList>.LoadFromJson();
		
		foreach (Transform child in ownFriendListTable) {
			NGUITools.Destroy(child.gameObject);	
		}
		// Shows count over maximum, for example "12/50".
		friendAmount.text = profile.items.Count + "/" + CommData.MemberMe.item.max_friend_count;
		for (int i = 0; i < profile.items.Count; i++)
		{
			GameObject temp = Instantiate(oneFriendItem, Vector3.zero, Quaternion.identity) as GameObject;
			temp.transform.parent = ownFriendListTable.transform;
			temp.transform.localScale = Vector3.one;
			temp.transform.position = Vector3.zero;
			OneFriend friend_ = temp.GetComponent<OneFriend>();
			friend_.SetType(OneFriend.EnumFriendType.Normal);
			friend_.SetData(profile.items[i].member_level, profile.items[i].member_name, profile.items[i].member_id, profile.items[i].unit_id, profile.items[i].unit_level, profile.items[i].last_active_at,
				profile.items[i].shop_type, profile.items[i].shop_element_type);
			
			friend_.dragCamera.draggableCamera = ownFriendListCamera;
		}
		ownFriendListTable.GetComponent<UITable>().repositionNow = true;
		
		// With fewer than 3 rows the drag scale is zero, so the list cannot scroll; otherwise it
		// drags vertically only.
		ownFriendListCamera.scale = (ownFriendListTable.transform.childCount < 3 )? Vector2.zero : Vector2.up;

		// The patrol icons are re-evaluated from the freshly loaded friend list.
		CheckCanPatrol();
	}

	/// <summary>
	/// refresh the request
	/// </summary>
	/// <param name="obj">M.</param>
	void RefreshRequestList(Message m)
	{
		// Same tab guard as RefreshFriendList, but for the requesting tab.
		if (currentType != FriendListType.RequestingList)
			return;
		
		requestAndWaitFriendListCamera.transform.localPosition = Vector3.zero;
		ownFriendListCamera.transform.localPosition = Vector3.zero;
		DataFriendRequestingPersons profile = LocalStorage<DataFriendRequestingPersons>.LoadFromJson();
		
		foreach (Transform child in requestAndWaitFriendListTable) {
			NGUITools.Destroy(child.gameObject);	
		}
		
		for (int i = 0; i < profile.items.Count; i++)
		{
			GameObject temp = Instantiate(oneFriendItem, Vector3.zero, Quaternion.identity) as GameObject;
			temp.transform.parent = requestAndWaitFriendListTable.transform;
			temp.transform.localScale = Vector3.one;
			temp.transform.position = Vector3.zero;
			OneFriend friend_ = temp.GetComponent<OneFriend>();
			friend_.SetType(OneFriend.EnumFriendType.Requesting);
			// Unlike own-friend rows, these rows are given no last-active time.
			friend_.SetData(profile.items[i].member_level, profile.items[i].member_name, profile.items[i].member_id, profile.items[i].unit_id, profile.items[i].unit_level,
				profile.items[i].shop_type, profile.items[i].shop_element_type);
			friend_.dragCamera.draggableCamera = requestAndWaitFriendListCamera;
		}
		requestAndWaitFriendListTable.GetComponent<UITable>().repositionNow = true;
	}

	/// <summary>
	/// refresh the request
	/// </summary>
	/// <param name="obj">M.</param>
	void RefreshWaitingList(Message m)
	{
		// Same tab guard, for the waiting tab.
		if (currentType != FriendListType.WaitingPerson)
			return;
		
		requestAndWaitFriendListCamera.transform.localPosition = Vector3.zero;
		ownFriendListCamera.transform.localPosition = Vector3.zero;
		DataFriendWaitingPersons profile = LocalStorage<DataFriendWaitingPersons>.LoadFromJson();
		
		foreach (Transform child in requestAndWaitFriendListTable) {
			NGUITools.Destroy(child.gameObject);	
		}
		
		for (int i = 0; i < profile.items.Count; i++)
		{
			GameObject temp = Instantiate(oneFriendItem, Vector3.zero, Quaternion.identity) as GameObject;
			temp.transform.parent = requestAndWaitFriendListTable.transform;
			temp.transform.localScale = Vector3.one;
			temp.transform.position = Vector3.zero;
			OneFriend friend_ = temp.GetComponent<OneFriend>();
			friend_.SetType(OneFriend.EnumFriendType.Waiting);
			friend_.SetData(profile.items[i].member_level, profile.items[i].member_name, profile.items[i].member_id, profile.items[i].unit_id, profile.items[i].unit_level,
				profile.items[i].shop_type, profile.items[i].shop_element_type);
			friend_.dragCamera.draggableCamera = requestAndWaitFriendListCamera;
		}
		requestAndWaitFriendListTable.GetComponent<UITable>().repositionNow = true;
	}

	/// <summary>
	/// to waiting list from friend list
	/// </summary>
	/// <param name="m">M.</param>
	void ChangeToWaiting(Message m)
	{
		// Returns early if the waiting tab is already current. Otherwise it clears the old rows,
		// starts the request, and makes the tab current so the later RefreshWaitingList passes its
		// guard.
		if (currentType == FriendListType.WaitingPerson)
			return;
		
		foreach (Transform child in requestAndWaitFriendListTable.transform) {
			Destroy(child.gameObject);
		}
		StartCoroutine(FriendWaitingAPI.request(null));
		currentType = FriendListType.WaitingPerson;
		
		ownFriendGameObject.SetActive(false);
		toRequestButton.SetActive(false);
		backToBasementButton.SetActive(false);
		backToOwnFriendButton.SetActive(true);
		
		requestAndWaitGameObject.SetActive(true);
		ownFriendListCamera.transform.parent.gameObject.SetActive(false);
		requestAndWaitFriendListCamera.transform.parent.gameObject.SetActive(true);
		// The active tab button is tinted white and the other grey; UpdateColor applies the tint
		// at once.
		toRequestbuttonInContent.GetComponent<UIButton>().defaultColor = Color.grey;
		toWaitingButton.GetComponent<UIButton>().defaultColor = Color.white;
		toRequestbuttonInContent.GetComponent<UIButton>().UpdateColor(true,true);
		toWaitingButton.GetComponent<UIButton>().UpdateColor(true,true);
	}

	/// <summary>
	/// to request list from wait list
	/// </summary>
	/// <param name="m">M.</param>
	void ChangeToRequest(Message m)
	{
		// Mirror of ChangeToWaiting, for the requesting tab.
		if (currentType == FriendListType.RequestingList)
			return;
		
		foreach (Transform child in requestAndWaitFriendListTable.transform) {
			Destroy(child.gameObject);
		}
		StartCoroutine(FriendRequestingAPI.request(null));
		currentType = FriendListType.RequestingList;
		
		ownFriendGameObject.SetActive(false);
		toRequestButton.SetActive(false);
		backToBasementButton.SetActive(false);
		backToOwnFriendButton.SetActive(true);
		
		ownFriendListCamera.transform.parent.gameObject.SetActive(false);
		requestAndWaitFriendListCamera.transform.parent.gameObject.SetActive(true);
		requestAndWaitGameObject.SetActive(true);
		toWaitingButton.GetComponent<UIButton>().defaultColor = Color.grey;
		toRequestbuttonInContent.GetComponent<UIButton>().defaultColor = Color.white;
		toRequestbuttonInContent.GetComponent<UIButton>().UpdateColor(true,true);
		toWaitingButton.GetComponent<UIButton>().UpdateColor(true,true);
	}
	
	/// <summary>
	/// from request list back to own friend list
	/// </summary>
	/// <param name="m">M.</param>
	void BacktoFriendList(Message m)
	{
		// Only the own-friends tab shows the request and back-to-basement buttons.
		if (currentType == FriendListType.OwnFriendList)
			return;
		
		StartCoroutine(UpdateFriendList());
		currentType = FriendListType.OwnFriendList;

		toRequestButton.SetActive(true);
		backToBasementButton.SetActive(true);
		backToOwnFriendButton.SetActive(false);

		requestAndWaitGameObject.SetActive(false);
		ownFriendGameObject.SetActive(true);
		ownFriendListCamera.transform.parent.gameObject.SetActive(true);
		requestAndWaitFriendListCamera.transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// load files to cache the patrol friends information
	/// </summary>
	/// <param name="m">M.</param>
	void CheckCanPatrol( Message m = null )
	{
		// Takes the first four friends in stored order. With 2 friends, icons 0 and 1 are shown,
		// icons 2 and 3 are hidden, and two IDs are kept.
		DataFriendList _profile = LocalStorage<DataFriendList>.LoadFromJson();
		patrolFriendIDs = new List<string>();
		for (int i = 0; i < 4; i++) {
			if (i >= _profile.items.Count) {
				patrolFriendIcons[i].gameObject.SetActive(false);
				continue;
			}
			patrolFriendIDs.Add(_profile.items[i].member_id);
			patrolFriendIcons[i].gameObject.SetActive(true);
			patrolFriendIcons[i].SetCode(true, _profile.items[i].unit_id, _profile.items[i].unit_level);
		}

		btnPatrol.SetActive(false);
		labelPatrolOver.SetActive(false);
		// If the stored time is 24 or more hours old and there is a friend, the patrol button
		// shows. If it is less, for example 20 hours, the "over" label shows instead. No key plus
		// a friend shows the button. An empty stored string hides both, and unparseable text makes
		// DateTime.Parse throw.
		if (PlayerPrefs.HasKey (GET_LASTTIME_KEY)) {
			if( PlayerPrefs.GetString(GET_LASTTIME_KEY) == string.Empty)
				return;
			DateTime lastPlayTime = DateTime.Parse(PlayerPrefs.GetString (GET_LASTTIME_KEY));
			// The difference is taken in local time ticks from DateTime.Now.
			TimeSpan delta = new TimeSpan (System.DateTime.Now.Ticks - lastPlayTime.Ticks);
			if (delta.TotalHours >= 24 && CheckPatrolFriendCount()) {
				btnPatrol.SetActive (true);
			} else if( CheckPatrolFriendCount() ) {
				labelPatrolOver.SetActive (true);
			}
		} else if( CheckPatrolFriendCount() ) {
			btnPatrol.SetActive (true);
		}
	}
	
	/// <summary>
	/// Reloads the friend list from storage on each call; true when it has at least one entry.
	/// </summary>
	private bool CheckPatrolFriendCount()
	{
		DataFriendList profile = LocalStorage<DataFriendList>.LoadFromJson();
		if (profile.items.Count == 0) {
			return false;
		}
		return true;
	}
}
