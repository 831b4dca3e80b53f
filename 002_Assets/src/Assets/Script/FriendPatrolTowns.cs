/*
 * Posts a patrol for a list of friend ids and reports the outcome through the "Friend.Patroled"
 * message, with "true" or "false". CreateRequest attaches the component with the id list and sets
 * ifDeleteInSucceed, which Start needs before it sends. On success the local time is recorded
 * under "GET_LASTTIME_KEY"; on failure a notice is shown. In both cases the object is destroyed
 * only when it came from CreateRequest.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Velnelix.ServerResponse;

public class FriendPatrolTowns : BaseRequest
{
	#region Properties
	private bool _success;
	public bool success
	{
		get { return _success; }
		private set { _success = value; }
	}
	
	public bool ifDeleteInSucceed;
	public List<string> memberIDs;
	
	private enum EnumParams
	{
		friend_id,
	}
	
	/// <summary>
	/// Local storage shape that holds one patroled_at string.
	/// </summary>
	public class DataFriendPatrol : LocalStorage<DataFriendPatrol>
	{
		public FriendPatrol item;
		
		public class FriendPatrol
		{
			public string patroled_at;
		}
	}
	#endregion
	
	#region Methods
	public static void CreateRequest(List<string> memberIDs_)
	{
		GameObject newRequest = new GameObject ();
		FriendPatrolTowns reqScript = newRequest.AddComponent<FriendPatrolTowns>();
		reqScript.ifDeleteInSucceed = true;
		reqScript.memberIDs = memberIDs_;
	}
	
	public void Start()
	{
		if (!ifDeleteInSucceed)
			return;
		
		StartCoroutine (sendRequest (memberIDs));
	}
	
	protected override IEnumerator sendRequest(params object[] args)
	{
		success = false;
		
		Debug.Log(string.Format("params[{0}]={1}.", 0, args[0].ToString()));		
		// args[0] must be a List<string>. Start passes the whole list as one argument, not spread
		// across args.
		List<string> friendIDs = (List<string>)args[0];
		
		WWWForm wwwParams = new WWWForm();
		for (int i = 0; i < friendIDs.Count; i++ )
		{
			// Each id adds another field with the same name, friend_id. For example, ids "a" and
			// "b" become two friend_id entries in one form.
			wwwParams.AddField (EnumParams.friend_id.ToString(), friendIDs[i]);
			Debug.Log(friendIDs[i] + ">>>>>>>");
		}
		
		initRequest ( Velnelix.Settings.URL.getFRIEND_PATROL(), wwwParams, 40.0f);
		yield return StartCoroutine ( wwwRequest() );
	}
	
	protected override void succeedCallBack(ResponseData responseData)
	{
		success = true;
		
		// DateTime.ToString uses the current culture's format, so any reader of this key must
		// parse it with the same format.
		string DateSava = DateTime.Now.ToString();
		PlayerPrefs.SetString("GET_LASTTIME_KEY",DateSava);
		
		Debug.LogWarning (string.Format ("{0}. JsonString={1}.", this.GetType().Name, responseData.json)+">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
		
		if (!ifDeleteInSucceed)
			return;
		
		Messenger.SendToListeners(new Message("Friend.Patroled", "true"));
		GameObject.Destroy (this.gameObject);
	}
	
	protected override void wwwFailedCallBack(ResponseData responseData)
	{
		success = false;
		// The base failure handling runs first, before the failure message and the notice.
		base.wwwFailedCallBack(responseData);
		
		if (!ifDeleteInSucceed)
			return;

		
		Messenger.SendToListeners(new Message("Friend.Patroled", "false"));
		
		MessageBox.Notice notice = new MessageBox.Notice();
		notice.contentLabel = Localization.instance.Get("sc_friend_one_rounded_failed");
		notice.duringTime = 1.5f;
		notice.Display();
		
		GameObject.Destroy (gameObject);
	}
	#endregion
}
