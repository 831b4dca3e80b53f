/*
 * Downloads the friend requests waiting for this player's answer. It keeps the saved copy, the
 * CommData cache and FriendController's waiting count in line. Success saves the raw response,
 * reloads it, stores it in CommData and sets the count from its size; failure uses the base
 * handling. Either path destroys the object only when ifDeleteInSucceed is set. CreateRequest sets
 * that flag but sends nothing itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Velnelix.ServerResponse;

namespace Velnelix.ServerAccess
{
	public class FriendWaitingPersons : BaseRequest, IDownloadQueue 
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
			FriendWaitingPersons reqScript = newRequest.AddComponent<FriendWaitingPersons>();
			reqScript.ifDeleteInSucceed = true;
		}
		
		public IEnumerator StartDownload()
		{
			yield return StartCoroutine (request (null) );
		}
		
		protected override IEnumerator sendRequest(params object[] args)
		{
			success = false;
			initRequest ( Velnelix.Settings.URL.getFRIEND_WAITING_PERSONS (), null, 40.0f);
			yield return StartCoroutine ( wwwRequest() );
		}
		
		protected override void succeedCallBack(ResponseData responseData)
		{
			success = true;
			responseData.save(DataFriendWaitingPersons.StorageKey);
			
			// Reloading what was just saved gives a typed object. For example, 3 waiting entries
			// set the count to 3, and FriendRefuse then lowers it one at a time.
			DataFriendWaitingPersons item = LocalStorage<DataFriendWaitingPersons>.LoadFromJson();
			CommData.FriendWaitingList = item;
			
			FriendController.FriendWaitCount = item.items.Count;
			FriendController.ResetRefashTime(false, FriendController.RefashType.WaitList);
			
			Messenger.SendToListeners(new Message("Friend.RefreshWaitingPersons", string.Empty));
			
			if (ifDeleteInSucceed)
			{
				GameObject.Destroy (this.gameObject);
			}
		}
		
		protected override void wwwFailedCallBack(ResponseData responseData)
		{
			base.wwwFailedCallBack(responseData);
			
			if (!ifDeleteInSucceed)
			{
				return;
			}
			
			GameObject.Destroy (this.gameObject);
		}
		#endregion
	}
}
