/*
 * Claims a gift from one friend and adds the coins the server reports to the local member's
 * balance. This class defines no factory or Start, so a caller starts it and passes the friend id
 * as args[0].
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Velnelix.ServerResponse;

public class FriendReceiveGift : BaseRequest
{
	#region MemberProperties
	private bool _success;
	public bool success
	{
		get { return _success; }
		private set { _success = value; }
	}
	
	private enum EnumParams
	{
		friend_id,
	}
	#endregion
	
	#region MemberMethods
	protected override IEnumerator sendRequest(params object[] args)
	{
		success = false;
		
		WWWForm wwwParams = new WWWForm();
		wwwParams.AddField(EnumParams.friend_id.ToString(), args[0].ToString());
		
		initRequest ( Velnelix.Settings.URL.getFRIEND_RECEIVE_GIFT(), wwwParams, 40.0f);
		yield return StartCoroutine ( wwwRequest() );
	}

	protected override void succeedCallBack(ResponseData responseData)
	{
		success = true;
		
		JObject jsonObj = JsonConvert.DeserializeObject<JObject>(responseData.json);
		
		// For example, a balance of 100 and a received_coin of 20 leave 120. If item or
		// received_coin is missing from the response, this line throws.
		CommCtrl.memberMe.coin += jsonObj["item"]["received_coin"].Value<int>();
	}
	#endregion
}
