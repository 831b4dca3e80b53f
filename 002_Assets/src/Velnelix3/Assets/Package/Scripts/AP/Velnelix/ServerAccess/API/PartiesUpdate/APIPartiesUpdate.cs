/*
 * Uploads all edited parties in one bundle call and copies the server's reply into the local party
 * list. Each non-null Party is converted to its data form and posted as JSON in a single data
 * field. On success the returned names and five member unit IDs are written into
 * DataMemberPartyList.instance by slot. The list is then saved and Party.Editor.SaveSuccess is
 * broadcast. On failure a retry dialog resends the same form.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Newtonsoft.Json;


using Gu3.Localization;

using Velnelix;
using Velnelix.Settings;

namespace Velnelix.ServerAccess
{
	public class APIPartiesUpdate : BaseRequest
	{
		public bool succeed;
		public string errorCode = string.Empty;
		/// <summary>
		/// The form is kept so that the retry dialog resends exactly the same payload.
		/// </summary>
		WWWForm param;

		public  APIPartiesUpdate () : base()
		{
			
		}

		protected override IEnumerator sendRequest (params object[]args)
		{
			succeed = false;
			List<object> partyList = new List<object> ();
			Party[] pl = args [0] as Party[];
			foreach (Party p in pl) {
				if (p == null)
					continue;
				partyList.Add (p.ToData ());
			}

			// For example, two parties serialize as {"parties":[{...},{...}]}. Null entries are
			// dropped rather than sent as null.
			var data = new {
				parties = partyList
			};
		
			string dataContainer = JsonConvert.SerializeObject (data);

			param = new WWWForm ();	
			param.AddField ("data", dataContainer);
				
					
			initRequest (Velnelix.Settings.URL.MEMBER_PARTY_BUNDLE_UPDATE, param, Timeout);
			yield return StartCoroutine (wwwRequest ());			
		}
		
		protected override void succeedCallBack (ResponseData responseData )
		{
			  
			succeed = true;
			var ret = JsonConvert.DeserializeObject<DataMemberPartyList> (responseData.json);
			 
			foreach (DataMemberParty.Item i in ret.items) {
				// party_slot arrives as a string and is parsed into the index, so a reply item
				// with slot "2" overwrites parties[2].
				int index = Int32.Parse( i.party_slot);
				DataMemberParty.Item item =  DataMemberPartyList.instance.parties[index];
				item.party_name = i.party_name;
				item.member_unit_1_id = i.member_unit_1_id;
				item.member_unit_2_id = i.member_unit_2_id;
				item.member_unit_3_id = i.member_unit_3_id;
				item.member_unit_4_id = i.member_unit_4_id;
				item.member_unit_5_id = i.member_unit_5_id;
			}
			
			DataMemberPartyList.instance.save ();
 
			MessageManager.Instance.SendToListeners (new Message ("Party.Editor.SaveSuccess",string.Empty));

			
		}

		protected override void wwwFailedCallBack (ResponseData responseData)
		{
			// The connecting dialog is hidden while the retry prompt is up. It is shown again when
			// the confirm button's tween finishes.
			Messenger.SendToListeners (new Message ("Request.DisplayConnectingDialog", "false"));
			new MessageBox.OneClick () {
				titleLabel = string.Empty ,
				contentLabel = Localization.instance.Get("Sc_loading_msg_network_error"),
				confirmButtonLabel = Localization.instance.Get("common_retry"),
				OnConfirmButtonClicked = delegate() {
					initRequest (URL.MEMBER_PARTY_BUNDLE_UPDATE, param, Timeout);
					StartCoroutine (wwwRequest ());	
				},
				OnConfirmButtonTweenFinished = delegate() {
					Messenger.SendToListeners (new Message ("Request.DisplayConnectingDialog", "true"));
				}
			}.Display ();

		}
		
		
		
		
		
		
	}

 

}
