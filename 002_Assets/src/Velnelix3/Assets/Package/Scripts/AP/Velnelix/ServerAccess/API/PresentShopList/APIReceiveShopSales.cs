/*
 * Claims one shop sale by posting its ID as member_shop_sales_id. On success it copies item.money
 * from the reply into CommCtrl.memberMe.money before setting success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Velnelix;

using Velnelix.Settings;



namespace Velnelix.ServerAccess
{
	public class APIReceiveShopSales : BaseRequest
	{

		private enum EnumParams
		{
			member_shop_sales_id
		}
		


		bool _success;
		
		public bool success {
			get { return _success; }
			private set { this._success = value; }
		}

		protected override IEnumerator sendRequest (params object[] args)
		{ 

			success = false;
			WWWForm wwwParams = new WWWForm ();
			wwwParams.AddField (EnumParams.member_shop_sales_id.ToString(), args[0].ToString());

			initRequest (Velnelix.Settings.URL.getRECEIVE_SHOP_SALES (), wwwParams , Timeout);
			yield return StartCoroutine (wwwRequest ());
		}
		
		protected override void succeedCallBack (ResponseData responseData )
		{
			JObject o = JsonConvert.DeserializeObject<JObject>(responseData.json);

			// success is set only after the money update, so an exception while reading item.money
			// leaves it false.
			CommCtrl.memberMe.money =  (long)o["item"]["money"];
			success = true;
	 
		}
		
	}

}
