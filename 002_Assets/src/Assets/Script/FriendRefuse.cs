/*
 * Rejects a pending friend request from one member. CreateRequest attaches the component with the
 * id and an optional callback, and Start posts the request. On success the callback runs and the
 * first matching entry is removed from the cached waiting list and saved. FriendController's
 * waiting count then drops by one before the object is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class FriendRefuse : BaseRequest
{
	#region Properties
	private bool _success;
	public bool success
	{
		get { return _success; }
		private set { _success = value; }
	}
	
	public bool ifDeleteInSucceed;
	public string member_ID;
	public FriendRefuse.SucceedDelegate overFunction;
	
	private enum EnumParams
	{
		friend_id,
	}
	#endregion
	
	#region Methods
	public static void CreateRequest( string member_ID_, FriendRefuse.SucceedDelegate overMethod_ )
	{
		GameObject newRequest = new GameObject ();
		FriendRefuse reqScript = newRequest.AddComponent<FriendRefuse>();
		reqScript.member_ID = member_ID_;
		reqScript.ifDeleteInSucceed = true;
		reqScript.overFunction = overMethod_;
	}
	
	public void Start()
	{
		if (!ifDeleteInSucceed)
			return;
		
		StartCoroutine (sendRequest (member_ID));
	}
	
	protected override IEnumerator sendRequest(params object[] args)
	{
		success = false;
		
		WWWForm wwwParams = new WWWForm();
		wwwParams.AddField(EnumParams.friend_id.ToString(), args[0].ToString());
		
		initRequest ( Velnelix.Settings.URL.getFRIEND_REFUSE(), wwwParams, 40.0f);
		yield return StartCoroutine ( wwwRequest() );
	}
	
	protected override void succeedCallBack(ResponseData responseData)
	{
		success = true;
		Debug.Log (string.Format ("{0}. JsonString={1}.", this.GetType().Name, responseData.json));
		
		if (!ifDeleteInSucceed)
			return;
		
		if (overFunction != null)
			overFunction ();
		
		// Edits the shared in-memory CommData list and saves that same object, so memory and
		// storage stay in step.
		DataFriendWaitingPersons nowData = CommData.FriendWaitingList;
		for ( int i = 0; i < nowData.items.Count; i++ )
		{
			if (nowData.items[i].member_id != member_ID)
				continue;
			
			nowData.items.RemoveAt(i);
			nowData.save();
			break;
		}
		
		// Lowered once per successful refusal, whether or not a cached entry matched above.
		// FriendWaitingPersons sets it back to the fetched count.
		FriendController.FriendWaitCount--;
		
		GameObject.Destroy (gameObject);
	}
	#endregion
	
	public delegate void SucceedDelegate();
}
