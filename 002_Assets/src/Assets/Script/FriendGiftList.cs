/*
 * Downloads the friend gift list and saves the raw response under DataFriendGiftList's storage
 * key. There is no factory method. Start sends the request unless requestOnStart is cleared, and
 * nothing here destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Velnelix.ServerResponse;

public class FriendGiftList : BaseRequest
{
	#region Properties
	private bool _success;
	public bool success
	{
		get { return _success; }
		private set { _success = value; }
	}
	
	public bool requestOnStart = true;
	#endregion
	
	#region Methods
	void Start()
	{
		if (requestOnStart)
		{
			StartCoroutine (request());
		}
	}
	
	protected override IEnumerator sendRequest(params object[] args)
	{
		success = false;
		initRequest ( Velnelix.Settings.URL.getFRIEND_GIFT_LIST(), null, 40.0f);
		yield return StartCoroutine ( wwwRequest() );
	}
	
	protected override void succeedCallBack(ResponseData responseData)
	{
		success = true;
		responseData.save(DataFriendGiftList.StorageKey);
		// Reads the saved value back from PlayerPrefs to log what was actually stored.
		Debug.Log(string.Format("{0}. PlayerPrefs={1}.", this.GetType().Name, PlayerPrefs.GetString(DataFriendGiftList.StorageKey)));
		Debug.Log(string.Format("{0}. JsonString={1}.", this.GetType().Name, responseData.json));
	}
	#endregion
}
