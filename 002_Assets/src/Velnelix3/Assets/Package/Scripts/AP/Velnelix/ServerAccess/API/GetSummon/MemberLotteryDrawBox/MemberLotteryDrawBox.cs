/*
 * Performs a single lottery draw by posting the box's unit_lottery_box_id and saving the raw
 * reply. The one drawn unit is wrapped in a list, and the shared SuccessProcess in
 * MemberLotteryDrawBoxBase takes over. A failed call only invokes OnFail.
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
	public class MemberLotteryDrawBox : MemberLotteryDrawBoxBase
	{

		protected override IEnumerator sendRequest (params object[] args)
		{
			// args[0] must be a DataLottery. It is kept in dataLottery because the gacha effect
			// later receives it.
			this.dataLottery = (DataLotteryList.DataLottery)args [0];
			
			WWWForm param = new WWWForm ();
			param.AddField ("unit_lottery_box_id", dataLottery.unit_lottery_box_id);
			
			initRequest (URL.MEMBER_LOTTERY_DRAW_BOX, param, Timeout);
			yield return  StartCoroutine (wwwRequest ());
		}

		protected override void wwwFailedCallBack (ResponseData responseData)
		{
			if (OnFail != null) {
				OnFail ();
			}

		}

		protected override void succeedCallBack (ResponseData responseData)
		{
			responseData.save (DataMemberLotteryDrawBox.StorageKey);
			DataMemberLotteryDrawBox res = JsonConvert.DeserializeObject<DataMemberLotteryDrawBox> (responseData.json);
			
			this.listLotteryUnit = new List<DataEventStepSheet> ();
			this.listLotteryUnit.Add (res.item);
			
			StartCoroutine (SuccessProcess ());
			
		}
	}
}
