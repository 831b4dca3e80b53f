/*
 * Posts a unit's equipment set and keeps the outcome on the component for the caller to read. Each
 * send first clears success and responseData. Success parses the response into dataItem and saves
 * it raw; failure only keeps the response in responseData. No factory or Start is defined, so the
 * caller starts the request and reads these fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Velnelix.ServerResponse;
using UnityEngine;

namespace Velnelix.ServerAccess
{
	public class MemberEquip : BaseRequest 
	{
		#region Properties
		private bool _success;
		public bool success
		{
			get { return _success; }
			private set { _success = value; }
		}
		
		[SerializeField]
		private string key = null;
		[SerializeField]
		private string val = null;
		
		[HideInInspector]
		public DataMemberEquip dataItem = null;
		
		private enum EnumParams
		{
			member_unit_id,
			member_armor_id,
			member_weapon_id,
			member_accessory_id,
		}

		public ResponseData responseData = null;
		#endregion
		
		#region MemberMethods
		protected override IEnumerator sendRequest(params object[] args)
		{
			reset ();
			
			WWWForm wwwParams = new WWWForm();
			
			// The enum values 0 to 3 double as argument positions. args must hold the unit, armor,
			// weapon and accessory ids in that order. For example, (12, 5, 7, 0) posts
			// member_unit_id=12 through member_accessory_id=0. Fewer than four args throws.
			int[] enumValues = (int[])Enum.GetValues(typeof(EnumParams));
			EnumParams key = EnumParams.member_unit_id;
			foreach (var item in enumValues)
			{
				key = (EnumParams)item;
				wwwParams.AddField(key.ToString(), args[item].ToString());
				Debug.Log(string.Format("{0}. args:[Key,Value] = [{1},{2}].", this.GetType().Name, key.ToString(), args[item].ToString()));
			}
			
			initRequest ( Velnelix.Settings.URL.getMEMBER_EQUIP(), wwwParams, 40.0f);
			yield return StartCoroutine ( wwwRequest() );
		}
		
        protected override void succeedCallBack(ResponseData responseData)
		{
			Debug.Log(string.Format("{0}. json={1}.", this.GetType().Name, responseData.json));
			success = true;
			dataItem = JsonTools.jsonToObj<DataMemberEquip>(responseData.json);
			
			responseData.save(DataMemberEquip.StorageKey);
		}
		
		protected override void wwwFailedCallBack(ResponseData responseData)
		{
			// The base failure handling is not called, so reporting the failure is left to whoever
			// reads responseData.
			this.responseData = responseData;
		}
		
		/// <summary>
		/// Runs at the start of every send, so success and responseData describe only the latest
		/// request.
		/// </summary>
		protected virtual void reset()
		{
			success = false;
			responseData = null;
		}
		#endregion
	}
}
