/*
 * Downloads the player's friend list and makes it the shared CommData.FriendList. It runs in one
 * of two ways. As a download-queue job through StartDownload, the object stays. Through
 * CreateRequest, Start sends it and success destroys the object. Every success saves the list,
 * resets the friend-list refresh timer and broadcasts a refresh message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Newtonsoft.Json;
using Velnelix.ServerResponse;

namespace Velnelix.ServerAccess
{
	public class FriendList : BaseRequest, IDownloadQueue 
	{
		#region Properties
		private bool _success;
		public bool success
		{
			get { return _success; }
			private set { _success = value; }
		}
		
		public bool ifDeleteInSucceed;
		#endregion
		
		#region Methods
		public static void CreateRequest()
		{
			GameObject newRequest = new GameObject ();
			FriendList reqScript = newRequest.AddComponent<FriendList>();
			reqScript.runInBackground = true;
			reqScript.ifDeleteInSucceed = true;
		}
		
		public void Start()
		{
			if (!ifDeleteInSucceed)
				return;
			
			StartCoroutine (sendRequest ());
		}
		
		public IEnumerator StartDownload()
		{
			yield return StartCoroutine (request (null) );
		}
		
		protected override IEnumerator sendRequest(params object[] args)
		{
			success = false;
			initRequest ( Velnelix.Settings.URL.getFRIEND_LIST (), null, 40.0f);
			yield return StartCoroutine ( wwwRequest() );
		}
		
		protected override void succeedCallBack(ResponseData responseData)
		{
			success = true;
			// Replaces the shared list object as a whole. Code still holding a reference to the
			// old list will not see the new data.
			CommData.FriendList = JsonConvert.DeserializeObject<DataFriendList> (responseData.json);
			CommData.FriendList.save();		
			FriendController.ResetRefashTime(false, FriendController.RefashType.FriendList);
			
			Messenger.SendToListeners(new Message("Friend.RefreshFriendList", string.Empty));
			
			if (ifDeleteInSucceed)
			{
				GameObject.Destroy (this.gameObject);
			}
		}
		#endregion
	}
}
