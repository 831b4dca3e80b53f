/*
 * Fetches another member's friend list by id and stores the raw response under
 * DataFriendFriendKey. Start sends the request whenever requestOnStart is true, which is the
 * default. ifDeleteInSucceed, set by CreateRequest, only decides whether the object is destroyed
 * and a refresh message is sent after success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Velnelix.ServerResponse;

public class FriendFriendList : BaseRequest
{
	#region Properties
	private bool _success;
	public bool success
	{
		get { return _success; }
		private set { _success = value; }
	}
	
	public bool ifDeleteInSucceed;
	public bool requestOnStart = true;
	
	public string friendId;
	#endregion
	
	public static string DataFriendFriendKey = "DataFriendFriend";
	
	#region Methods
	public static void CreateRequest(string friendId_)
	{
		GameObject newRequest = new GameObject ();
		FriendFriendList reqScript = newRequest.AddComponent<FriendFriendList>();
		reqScript.ifDeleteInSucceed = true;		
		reqScript.friendId = friendId_;
	}
	
	void Start()
	{
		if (requestOnStart)
		{
			StartCoroutine (request (friendId));
		}
	}
	
	protected override IEnumerator sendRequest(params object[] args)
	{
		success = false;
		// The URL getter returns a format string whose {0} receives the id. args[0] must be a
		// string, or the cast throws.
		initRequest ( string.Format (Velnelix.Settings.URL.getFRIEND_FRIEND_LIST (), ((string)args[0])), null, 40.0f);
		yield return StartCoroutine ( wwwRequest() );
	}
	
	protected override void succeedCallBack(ResponseData responseData)
	{
		success = true;
		Debug.Log(string.Format("{0}. PlayerPrefs.", responseData.json));
		responseData.save(DataFriendFriendKey);
		
		if (this.ifDeleteInSucceed)
		{
			// Unity defers Destroy to the end of the frame, so the message below is still sent.
			GameObject.Destroy (this.gameObject);
			
			Messenger.SendToListeners(new Message("Friend.RefreshFriendFriendList", string.Empty));
		}
	}
	#endregion
}
