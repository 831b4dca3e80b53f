/*
 * Performs a multi-draw by posting the box ID to the pack endpoint. The summon confirm window and
 * summon list are hidden before the call is awaited. On success every drawn unit from items is
 * kept and the shared SuccessProcess runs. On failure the raw reply is logged as a warning and
 * OnFail is invoked.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using String = System.String;
using Object = UnityEngine.Object;

using MiniJSON;
using Newtonsoft.Json;
using System.Collections;
using Velnelix;

using Velnelix.Settings;

 

namespace Velnelix.ServerAccess
{
	/// <summary>
	/// Member_lottery_draw_box。
	/// </summary>
	public class MemberLotteryDrawBoxPack : MemberLotteryDrawBoxBase
	{

		protected override IEnumerator sendRequest (params object[] args)
		{
			this.dataLottery = (DataLotteryList.DataLottery)args [0];
			
			WWWForm param = new WWWForm ();
			param.AddField ("unit_lottery_box_id", dataLottery.unit_lottery_box_id);
			
			initRequest (URL.MEMBER_LOTTERY_DRAW_BOX_Pack, param, Timeout);
			// The summon UI is hidden as soon as the request is prepared, before any reply, and
			// nothing in this class shows it again on failure.
			MessageManager.Instance.SendToListeners (new Message ("Summon.DisplaySummonConfirmWindow", "false"));
			MessageManager.Instance.SendToListeners (new Message ("Summon.DisplaySummonList", "false"));
			yield return  StartCoroutine (wwwRequest ());
		}

		protected override void succeedCallBack (ResponseData responseData)
		{
			Debug.Log ("MemberLotteryDrawBoxPack. json=" + responseData.json);
			DataMemberLotteryDrawBoxPack res = JsonConvert.DeserializeObject<DataMemberLotteryDrawBoxPack> (responseData.json);
			this.listLotteryUnit = res.items;
			StartCoroutine (SuccessProcess ());
		}

		protected override void wwwFailedCallBack (ResponseData responseData)
		{
			Debug.LogWarning (responseData.json);
			if (OnFail != null) {
				OnFail ();
			}
		}
	}
}
