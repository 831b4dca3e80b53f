/*
 * Sells a list of units in one request, posting each member_unit_id as a repeated field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Velnelix.Settings;

namespace Velnelix.ServerAccess
{
	public class Sell : BaseRequest{

		[HideInInspector]
		public DataSellUnit dataItem;

		[HideInInspector]
		public bool isSucceed;

        public Sell(){

        }

		protected override IEnumerator sendRequest(params object[] args) {
			// Both results are cleared before sending, so a caller that waits on this request sees
			// isSucceed true and dataItem set only through this request's success.
			isSucceed = false;
			dataItem = null;

			List<DataUnitList.DataUnitItem> units = (List<DataUnitList.DataUnitItem>)args[0];

			WWWForm param = new WWWForm();
			foreach(var item in units){
				param.AddField ("member_unit_id", item.member_unit_id);
				Debug.Log("member_unit_id="+item.member_unit_id);
			}

			initRequest (URL.getUNIT_SELL (), param, 40);

			yield return StartCoroutine (wwwRequest ());
		}

		protected override void succeedCallBack (ResponseData responseData)
		{
			isSucceed = true;
			dataItem = Newtonsoft.Json.JsonConvert.DeserializeObject<DataSellUnit>(responseData.json);
		}
	}
}
