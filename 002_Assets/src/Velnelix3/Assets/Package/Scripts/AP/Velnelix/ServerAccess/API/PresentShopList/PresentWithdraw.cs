/*
 * Withdraws one entry from the present box by posting member_present_box_id. On success the reply
 * is parsed into responseObj, whose item holds the value type, the currency amounts as strings,
 * and any equipment or unit received. On failure, unit, weapon, armor and accessory capacity
 * errors are broadcast as Present.ShowErrorMessage with their code. Coin and money overflows show
 * a one-second localized notice, and other codes are only logged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using String = System.String;
using Object = UnityEngine.Object;

using Newtonsoft.Json;

using Velnelix;


using Velnelix.Settings;

namespace Velnelix.ServerAccess
{
	public class PresentWithdraw : BaseRequest
	{
		
		private enum EnumParams
		{
			member_present_box_id
		}
		

		public DataPresentWithdrawResponse responseObj;


		bool _success;
		
		public bool success {
			get { return _success; }
			private set { this._success = value; }
		}
		
		protected override IEnumerator sendRequest (params object[] args)
		{ 
			success = false;
			WWWForm wwwParams = new WWWForm ();

			wwwParams.AddField (EnumParams.member_present_box_id.ToString(), args[0].ToString());

			initRequest (Velnelix.Settings.URL.PRESENT_WITHDRAW, wwwParams , Timeout);
			yield return StartCoroutine (wwwRequest ());
		}

		protected override void wwwFailedCallBack (ResponseData responseData)
		{
			Debug.Log ("[ERR] err " + responseData.error+" , code = "+ responseData.error_code);
	 
			switch (responseData.error_code) {
			case "max_unit":
				MessageManager.Instance.SendToListeners (new Message ("Present.ShowErrorMessage", "max_unit"));
				break;
				
			case "coin_is_full":
				DisplayNoticeMessage (Localization.instance.Get ("sc_present_coin_overload_window_lbl_content"));
				break;
				
			case "money_is_full":
				DisplayNoticeMessage (Localization.instance.Get ("sc_present_money_overload_window_lbl_title"));
				// The money case uses the overload window's title text, while the coin case uses
				// its content text.
				break;
				
			case "max_weapon":

				MessageManager.Instance.SendToListeners (new Message ("Present.ShowErrorMessage", "max_weapon"));
				break;
				
			case "max_armor":
				 

				MessageManager.Instance.SendToListeners (new Message ("Present.ShowErrorMessage", "max_armor"));
				break;
				
			case "max_accessory":

				MessageManager.Instance.SendToListeners (new Message ("Present.ShowErrorMessage", "max_accessory"));
				break;
			}	

		}

		/// <summary>
		/// Shows the given text in a notice for one second with no title set.
		/// </summary>
		protected void DisplayNoticeMessage (string content)
		{
			new MessageBox.Notice () {
				contentLabel = content,
				duringTime = 1f
			}.Display ();
		}	
	
		protected override void succeedCallBack (ResponseData responseData )
		{

			 
			 
			Debug.Log (string.Format ("{0}. json={1}.", this.GetType ().ToString(), responseData.json));
			// success is set before parsing, so a reply that fails to parse still reads as success
			// and leaves responseObj as it was.
			success = true;

	 
			try { 
				
				responseObj = JsonTools.jsonToObj<DataPresentWithdrawResponse> (responseData.json);
						
			} catch (Exception ex) {
				Debug.LogException (ex);
				Debug.LogError (this.GetType ().Name + ":(jsonString) " + responseData.wwwText);
			}	 	 
		}


		/// <summary>
		/// Matches the withdraw reply, whose single item object carries the result.
		/// </summary>
		public class DataPresentWithdrawResponse
		{
			public DataResponseContent item;
		}
 
		public class DataResponseContent
		{
			public string present_value_type = string.Empty;
			public string diamond = string.Empty;
			public string coin = string.Empty;
			public string money = string.Empty;
    
    
			//item.equipment.[...]
			//item.unit.[...]
			public DataMemberEqptAll.MemberEqptBase equipment;
			public DataUnitList.DataUnitItem unit;
		}
		
	}

}
