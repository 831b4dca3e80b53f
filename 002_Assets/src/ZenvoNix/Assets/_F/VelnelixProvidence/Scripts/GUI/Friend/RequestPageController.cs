/*
 * Runs the friend-request page, with two lists and three per-person actions, all driven through
 * Messenger messages. "Friend.RequestWaitingPersons" and "Friend.RequestRequestingPersons" start
 * server requests. On success these raise an IsDirty message, which this object handles itself.
 * The handler rebuilds the list from LocalStorage JSON and sends it out as "FriendList.Init". The
 * tab messages highlight one button and show one list while hiding the other. The accept, refuse
 * and stop-asking actions take a person ID as the message value. On success they show a notice and
 * send "FriendList.Delete" so the list drops that person.
 */
using UnityEngine;
using System.Collections;
using Velnelix.ServerAccess;


/*
 * 
 * 說明：管理申請好友頁面
 * 
 **/



public class RequestPageController : MessageBehaviour {
	
	/// <summary>
	/// These values name the list objects in Init, Appear and Disappear messages. The
	/// "FriendList.Delete" prefixes below repeat them as literals, so both must change together.
	/// </summary>
	private const string NAME_REQUESTING_PERSONS = "RequestingPersons";		// UniqueName - 我收到的好友邀請
	private const string NAME_WAITING_PERSONS = "WaitingPersons";			// UniqueName - 我已送出的好友邀請
	
	
	/// <summary>
	/// Each request object may be left unassigned. Its coroutine then ends without doing anything.
	/// </summary>
	public FriendAccept 			wwwAccept;
	public FriendRefuse 			wwwRefuse;
	public FriendStopAsking			wwwStopAsking;
	public FriendWaitingPersons		wwwWaitingPersons;
	public FriendRequestingPersons	wwwRequestingPersons;
	
	public UIButton btnWaitingPersonList;
	public UIButton btnRequestingPersonList;
	
	/// <summary>
	/// Created in registerListener and used in OnDestroy to remove every listener it registered.
	/// </summary>
	MessageRegisterHelper msgRegisterHelper;
	
/*------Messenger Funcs------*/	
	protected override void OnAwake() {
		registerListener();
	}
	
	void OnDestroy(){
		unregisterListener();
	}
	
	
	private void registerListener(){
		
		msgRegisterHelper = new MessageRegisterHelper(Messenger);
		
		msgRegisterHelper.register(new Listener("Friend.RequestWaitingPersons", gameObject, "msgRequestWaitingPersons"));
		msgRegisterHelper.register(new Listener("Friend.RequestRequestingPersons", gameObject, "msgRequestRequestingPersons"));
		
		msgRegisterHelper.register(new Listener("Friend.WaitingPersons", gameObject, "waitingPersonsOnClick"));
		msgRegisterHelper.register(new Listener("Friend.RequestingPersons", gameObject, "requestingPersonsOnClick"));
		
		msgRegisterHelper.register(new Listener("Friend.WaitingPersonsIsDirty", gameObject, "onWaitingPersonsIsDirty"));
		msgRegisterHelper.register(new Listener("Friend.RequestingPersonsIsDirty", gameObject, "onRequestingPersonsIsDirty"));
		
		msgRegisterHelper.register(new Listener("Friendship.Accept", gameObject, "acceptOnClick"));
		msgRegisterHelper.register(new Listener("Friendship.Refuse", gameObject, "refuseOnClick"));
		msgRegisterHelper.register(new Listener("Friendship.StopAsking", gameObject, "stopAskingOnClick"));
		
	}
	
	
	private void unregisterListener(){
		msgRegisterHelper.unregisterAll();
	}
/*---------------------------*/

	
	
	private void Start () {
		// This object listens for the same message, so the page opens on the waiting list with its
		// button highlighted.
		Messenger.SendToListeners(new Message("Friend.WaitingPersons", string.Empty));
	}
	

	private void Update () {
	
	}
	
	
/*------UI event------*/	
	
	private void msgRequestWaitingPersons(Message m){
		// On success the callback sends "Friend.WaitingPersonsIsDirty". That triggers
		// onWaitingPersonsIsDirty and rebuilds the list.
		StartCoroutine(requestWaitingPersons(new CommDelegate.FuncVoid(handleWaitingPersonsUpdated)));
	}
	
	private void msgRequestRequestingPersons(Message m){
		StartCoroutine(requestRequestingPersons(new CommDelegate.FuncVoid(handleRequestingPersonsUpdated)));
	}
	
	private void waitingPersonsOnClick(Message m){
		onClickSwitchButton(true);
		
		setVisibleWaitingPersonList(true);
		setVisibleRequestingPersonList(false);
	}
		
	private void requestingPersonsOnClick(Message m){
		onClickSwitchButton(false);
		
		setVisibleWaitingPersonList(false);
		setVisibleRequestingPersonList(true);
	}
	
	
	private void onWaitingPersonsIsDirty(Message m){
		refreshWaitingPersonList ();
	}
	
	private void onRequestingPersonsIsDirty(Message m){
		refreshRequestingPersonList ();
	}
	
	
	private void acceptOnClick(Message m){
		// m.MessageValue = person_id;
		StartCoroutine( requestAccept(m.MessageValue) );
	}
	
	private void refuseOnClick(Message m){
		// m.MessageValue = person_id;
		StartCoroutine( requestRefuse(m.MessageValue) );
	}
	
	private void stopAskingOnClick(Message m){
		// m.MessageValue = person_id;
		StartCoroutine( requestStopAsking(m.MessageValue) );
	}
		
	
	
	
/*------Function------*/
	
	
	private IEnumerator requestAccept(string personId){
		// On a failed request nothing is shown and the list keeps the person.
		if (wwwAccept!=null) {
			
			yield return StartCoroutine(  wwwAccept.request(personId)  );	// 送出 request
			
			if (wwwAccept.success) {
				
				UITools.displayMessageWindow(Messenger, "Accept invitation.");
				
				// The payload is "<list name>;<person id>", for example "WaitingPersons;123".
				// Accept and refuse remove the person from the waiting list.
				Messenger.SendToListeners(new Message("FriendList.Delete", "WaitingPersons;"+personId));
				
			}
			
		}
	}
	
	private IEnumerator requestRefuse(string personId){
		if (wwwRefuse!=null) {
			
			yield return StartCoroutine(  wwwRefuse.request(personId)  );	// 送出 request
			
			if (wwwRefuse.success) {
				
				UITools.displayMessageWindow(Messenger, "Refuse Success.");
				
				Messenger.SendToListeners(new Message("FriendList.Delete", "WaitingPersons;"+personId));
				
			}
			
		}
	}
	
	private IEnumerator requestStopAsking(string personId){
		if (wwwStopAsking!=null) {
			
			yield return StartCoroutine(  wwwStopAsking.request(personId)  );	// 送出 request
			
			if (wwwStopAsking.success) {
				
				UITools.displayMessageWindow(Messenger, "Stop Asking Success.");
				
				// Stop-asking removes the person from the requesting list instead.
				Messenger.SendToListeners(new Message("FriendList.Delete", "RequestingPersons;"+personId));
				
			}
			
		}
	}
	
	
	
	private IEnumerator requestWaitingPersons(CommDelegate.FuncVoid callbackSuccess){
		if (wwwWaitingPersons!=null) {
			
			yield return StartCoroutine(  wwwWaitingPersons.request()  );	// 送出 request
			
			if (wwwWaitingPersons.success) {
				
				// The callback runs only after a successful request. A failure produces no
				// message.
				if (callbackSuccess!=null) {
					callbackSuccess();
				}
			}
		}
	}
	
	private IEnumerator requestRequestingPersons(CommDelegate.FuncVoid callbackSuccess){
		if (wwwRequestingPersons!=null) {
			
			yield return StartCoroutine(  wwwRequestingPersons.request()  );	// 送出 request
			
			if (wwwRequestingPersons.success) {
				
				if (callbackSuccess!=null) {
					callbackSuccess();
				}
			}
		}
	}
	
	
	
	private void handleWaitingPersonsUpdated(){
		Messenger.SendToListeners(new Message("Friend.WaitingPersonsIsDirty", string.Empty));
	}
	
	private void handleRequestingPersonsUpdated(){
		Messenger.SendToListeners(new Message("Friend.RequestingPersonsIsDirty", string.Empty));
	}
	
	
	private void refreshWaitingPersonList(){
		createWaitingPersonList();
	}
	
	private void refreshRequestingPersonList(){
		createRequestingPersonList();
	}
	
	
	// Create and init waiting-person-list
	private void createWaitingPersonList(){
		// The list is rebuilt from what LocalStorage holds, not from the request object itself.
		DataFriendWaitingPersons dataWaitingPersons = LocalStorage<DataFriendWaitingPersons>.LoadFromJson();
		DataFriendRequestingPersons.Person oneMemberRaw = null;
		
		// 準備資料
		FriendListController.DataMemberList 	memberList 		= new FriendListController.DataMemberList();	// FriendListController.cs 曾定義
		FriendListController.DataOneMember 		oneMemberData = null;
		
		for (int i=0; i<dataWaitingPersons.items.Count; i++) {
			oneMemberRaw = dataWaitingPersons.items[i];
			
			oneMemberData = new FriendListController.DataOneMember();
			
			oneMemberData.friendType = OneFriend.EnumFriendType.Waiting;
			
			oneMemberData.member_id		= oneMemberRaw.member_id;
			oneMemberData.member_level	= oneMemberRaw.member_level;
			oneMemberData.member_name	= oneMemberRaw.member_name;
			// Only the waiting list copies the shop fields. Requesting entries leave them at their
			// defaults.
			oneMemberData.shop_type		= oneMemberRaw.shop_type;
			oneMemberData.shop_element_type	= oneMemberRaw.shop_element_type;
			
			memberList.Add(oneMemberData);
		}
		
		
		// 初始化-通知，他要的這份資料
		FriendListController.DataInitFriendList data = new FriendListController.DataInitFriendList ();
		data.gameObjName = NAME_WAITING_PERSONS;
		data.memberList = memberList;
		// Listeners pick out their own list by gameObjName.
		Messenger.SendToListeners(new ObjectMessage("FriendList.Init", data));
		
	}
	
	
	// Create and init requesting-person-list
	private void createRequestingPersonList(){
		DataFriendRequestingPersons 		dataRequestingPersons 	= LocalStorage<DataFriendRequestingPersons>.LoadFromJson();
		DataFriendRequestingPersons.Person 	oneMemberRaw 			= null;
		
		// 準備資料
		FriendListController.DataMemberList 	memberList 		= new FriendListController.DataMemberList();	// FriendListController.cs 曾定義
		FriendListController.DataOneMember 		oneMemberData = null;
		
		for (int i=0; i<dataRequestingPersons.items.Count; i++) {
			oneMemberRaw = dataRequestingPersons.items[i];
			
			oneMemberData = new FriendListController.DataOneMember();
			
			oneMemberData.friendType = OneFriend.EnumFriendType.Requesting;
			
			oneMemberData.member_id		= oneMemberRaw.member_id;
			oneMemberData.member_level	= oneMemberRaw.member_level;
			oneMemberData.member_name	= oneMemberRaw.member_name;
			
			memberList.Add(oneMemberData);
		}
		
		
		// 初始化-通知，他要的這份資料
		FriendListController.DataInitFriendList data = new FriendListController.DataInitFriendList ();
		data.gameObjName = NAME_REQUESTING_PERSONS;
		data.memberList = memberList;
		Messenger.SendToListeners(new ObjectMessage("FriendList.Init", data));
		
	}
	
	
	
	
	// List on-off-stage
	private void setVisibleWaitingPersonList(bool visible){
		// Appear or Disappear goes to every list listener. The value names which list should
		// react.
		string messageName = visible ? 
			"FriendList.Appear" :
			"FriendList.Disappear";
		
		Messenger.SendToListeners(new Message(messageName, NAME_WAITING_PERSONS));
	}
	
	private void setVisibleRequestingPersonList(bool visible){
		string messageName = visible ? 
			"FriendList.Appear" :
			"FriendList.Disappear";
		
		Messenger.SendToListeners(new Message(messageName, NAME_REQUESTING_PERSONS));
	}
	
	
	// 切換按鈕顏色
	private void onClickSwitchButton(bool isWaitingPersons){
		
		Color colorWaiting 		= Color.white;
		Color colorRequesting 	= Color.white;
		// The selected tab's button is drawn grey at half brightness, and the other is reset to
		// white.
		Color colorClicked 		= new Color(0.5f, 0.5f, 0.5f);
		
		if (isWaitingPersons) {
			colorWaiting = colorClicked;
		}
		else{
			colorRequesting = colorClicked;
		}
		
		UITools.changeButtonColor(btnWaitingPersonList, colorWaiting);
		UITools.changeButtonColor(btnRequestingPersonList, colorRequesting);
	}
	
	
}
