/*
 * Downloads the list of members this player has asked to be friends and saves the raw response. It
 * runs from the download queue or through CreateRequest, whose ifBack argument sets
 * runInBackground; FriendAsk calls it with true. Success resets the request-list refresh timer and
 * broadcasts a refresh. The object is destroyed only on the CreateRequest path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Velnelix.ServerResponse;

namespace Velnelix.ServerAccess
{
	public class FriendRequestingPersons : BaseRequest, IDownloadQueue 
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
		public static void CreateRequest(bool ifBack = false)
		{
			GameObject newRequest = new GameObject ();
			FriendRequestingPersons reqScript = newRequest.AddComponent<FriendRequestingPersons>();
			reqScript.ifDeleteInSucceed = true;
			reqScript.runInBackground = ifBack;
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
			initRequest ( Velnelix.Settings.URL.getFRIEND_REQUESTING_PERSON (), null, 40.0f);
			yield return StartCoroutine ( wwwRequest() );
		}
		
		protected override void succeedCallBack(ResponseData responseData)
		{
			success = true;
			// Saved raw. Readers such as FriendStopAsking load it back through LocalStorage.
			responseData.save(DataFriendRequestingPersons.StorageKey);		
			FriendController.ResetRefashTime(false, FriendController.RefashType.RequestList);
			
			Messenger.SendToListeners(new Message("Friend.RefreshRequestingPersons", string.Empty));
			
			if (!ifDeleteInSucceed)
				return;
			
			GameObject.Destroy (this.gameObject);
		}
		#endregion
	}
}
