/*
 * Requests the same shop sales list URL as MyShopSalesList but stores the reply through
 * DataMyShopSalesList.save instead of under a storage key. success is false from the send until
 * the reply has been saved, so it stays false on failure.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Newtonsoft.Json;

using Velnelix;
using Velnelix.Settings;

namespace Velnelix.ServerAccess
{
	public class APIPresentShopList : BaseRequest
	{

		bool _success;

		public bool success {
			get { return _success; }
			private set { this._success = value; }
		}

		protected override IEnumerator sendRequest (params object[] args)
		{ 

			success = false;
 
			initRequest (Velnelix.Settings.URL.getMY_SHOP_SALES_LIST (), null, Timeout);
			yield return StartCoroutine (wwwRequest ());
		}
		

		protected override void succeedCallBack (ResponseData responseData )
		{
			Debug.Log ("APIPresentShopList ? " + responseData.json);
		
			DataMyShopSalesList dataMyShopSalesList =  new DataMyShopSalesList();
			dataMyShopSalesList.save( responseData.json);

	  
			success = true;
			 
		}
		
		
		
		
		
		
	}

 

}
