/*
 * Fetches one party slot by posting party_slot, then deserializes the reply into the public party
 * field and saves it. Failures show the base error notice.
 */
using System;
using System.Collections;

using Newtonsoft.Json;

using UnityEngine;
public class MemberPartyShow : BaseRequest
{
	public DataMemberParty party;


	public int party_slot = 1;
	
	protected override IEnumerator sendRequest (params object[] para)
	{
		// A null argument array or a non-integer first argument resets the slot to 1. For example,
		// "3" gives slot 3 and "abc" gives 1.
		if (para == null || !Int32.TryParse (para [0].ToString (), out this.party_slot)) {
			this.party_slot = 1;
		}
	
	 
		WWWForm param = new WWWForm ();
		param.AddField ("party_slot", this.party_slot.ToString( ));
		initRequest (Velnelix.Settings.URL.getPARTY_SHOW(), param, Timeout);
		yield return StartCoroutine (wwwRequest ());
	}
	
	protected override void succeedCallBack (ResponseData responseData)
	{
		party = JsonConvert.DeserializeObject<DataMemberParty> (responseData.json);
		party.save ();
	} 

	protected override void wwwFailedCallBack (ResponseData responseData)
	{
		base.wwwFailedCallBack (responseData);
		showErrorNotice (responseData);
	}
}
