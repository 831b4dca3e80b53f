/*
 * Sends a friend request for one member id and reacts to the server's answer. CreateRequest puts
 * the component on a new GameObject and sets ifDeleteInSucceed. That flag lets Start send the
 * request and makes the callbacks destroy the object afterwards. A plain success and an "already
 * friend" or "already asking" failure both broadcast the same success message, so listeners cannot
 * tell them apart. Only a plain success also reloads the requesting-persons list and shows a
 * notice.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class FriendAsk : BaseRequest
{
	#region Properties
	private bool _success;
	public bool success
	{
		get { return _success; }
		private set { _success = value; }
	}
	
	/// <summary>
	/// Only CreateRequest sets this. It gates both the automatic send in Start and the cleanup in
	/// each callback.
	/// </summary>
	public bool ifDeleteInSucceed;
	public string memberID = String.Empty;
	
	private enum EnumParams
	{
		friend_id,
	}
	#endregion
	
	#region Methods
	public static void CreateRequest(string memberID_)
	{
		GameObject newRequest = new GameObject ();
		FriendAsk reqScript = newRequest.AddComponent<FriendAsk>();
		reqScript.ifDeleteInSucceed = true;
		reqScript.memberID = memberID_;
	}
	
	void Start()
	{
		if (!ifDeleteInSucceed)
			return;
		
		StartCoroutine (sendRequest (memberID));
	}
	
	protected override IEnumerator sendRequest(params object[] args)
	{
		success = false;
		
		WWWForm wwwParams = new WWWForm();
		// args[0] is the member id, posted under the field name friend_id. A null id throws on
		// ToString.
		wwwParams.AddField(EnumParams.friend_id.ToString(), args[0].ToString());
						
		initRequest ( Velnelix.Settings.URL.getFRIEND_ASK(), wwwParams, 40.0f);
		yield return StartCoroutine ( wwwRequest() );
	}
	
	protected override void succeedCallBack(ResponseData responseData)
	{
		success = true;
		Messenger.SendToListeners(new ObjectMessage("BattleReward.FriendRequestSuccess", null));
		Debug.Log (string.Format ("{0}. JsonString={1}.", this.GetType().Name, responseData.json));
		
		if (!ifDeleteInSucceed)
			return;
		
		// Reloads the outgoing-request list so the new request appears in it. Passing true sets
		// that request's runInBackground.
		Velnelix.ServerAccess.FriendRequestingPersons.CreateRequest(true);
		
		MessageBox.Notice notice = new MessageBox.Notice();
		notice.contentLabel = Localization.instance.Get("msg_friend_ask_over");
		notice.duringTime = 1.5f;
		notice.Display();
		
		GameObject.Destroy (gameObject);
	}
	
	protected override void wwwFailedCallBack(ResponseData responseData)
	{
		// These two codes mean the request already exists. They are handled like success, with no
		// error notice, and the base failure handling is not called.
		if( responseData.error_code != "already_friend" && responseData.error_code != "already_asking" )
		{
			showErrorNotice( responseData );	
		}
		else
		{
			Messenger.SendToListeners(new ObjectMessage("BattleReward.FriendRequestSuccess", null));
		}
		
		if (!ifDeleteInSucceed)
			return;
		
		GameObject.Destroy (gameObject);
	}
	#endregion
}
