/*
 * Downloads all of the player's equipment, saves the raw response, and tells the equipment list to
 * initialize in the selling layout. Run from the download queue, the object stays. Run through
 * CreateRequest, Start sends it, and success also resets CommData's equipment cache and destroys
 * the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Velnelix.ServerResponse;

namespace Velnelix.ServerAccess
{
	public class MemberEquipmentAll :BaseRequest, IDownloadQueue 
	{
		#region Properties
		/// <summary>
		/// This is an auto-property, so Unity does not serialize it. It stays false unless code
		/// sets it.
		/// </summary>
		public bool ifDeleteInSucceed {get; set;}
		#endregion
		
		#region Methods		
		public static void CreateRequest()
		{
			GameObject newRequest = new GameObject ();
			MemberEquipmentAll reqScript = newRequest.AddComponent<MemberEquipmentAll>();
			reqScript.ifDeleteInSucceed = true;
		}
		
		public void Start()
		{
			if (!ifDeleteInSucceed)
				return;
			
			StartCoroutine (sendRequest());
		}
		
		public IEnumerator StartDownload()
		{
			yield return StartCoroutine (request (null) );
		}
		
		protected override IEnumerator sendRequest(params object[] args)
		{
			initRequest(Velnelix.Settings.URL.getMEMBER_EQUIPMENT_ALL (), null, 40.0f);
			yield return StartCoroutine ( wwwRequest() );
		}
		
		protected override void succeedCallBack(ResponseData responseData)
		{
			responseData.save(DataMemberEqptAll.StorageKey);
			
			Messenger.SendToListeners(new Message ("EquipmentList.Init", OneItem.EnumLayoutType.Selling.ToString ()));
			
			if (!ifDeleteInSucceed)
			{
				return;
			}
			
			CommData.ResetEqptAll ();
			
			GameObject.Destroy (gameObject);
		}
		#endregion
	}
}
