/*
 * Asks the server to create a member shop from an element type and a shop type, then saves the
 * response under the shop-creation storage key. The success flag is cleared on each send and set
 * in the success callback, so callers can check it once the request coroutine ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Velnelix.ServerResponse;

public class MemberCreateShop : BaseRequest
{
	public enum ParamType {
		ElementType,
		ShopType
	}
	public bool success = false;
	
	protected override IEnumerator sendRequest(params object[] args)
	{
		success = false;
		
		// args must hold two boxed ints in this order; any other type makes the cast throw.
		int shopElementType = (int)args[0];
		int shopType = (int)args[1];
		
		WWWForm wwwParams = new WWWForm();
		wwwParams.AddField("shop_element_type", shopElementType.ToString());
		wwwParams.AddField("shop_type", shopType.ToString());
		initRequest(Velnelix.Settings.URL.getMEMBER_CREATE_SHOP(), wwwParams, 40.0f);
		yield return StartCoroutine(wwwRequest());
	}
	
	protected override void succeedCallBack(ResponseData responseData)
	{
		try
		{
			// Set before saving, so success stays true even if the save throws and is only logged
			// below.
			success = true;
			
			responseData.save(DataMemberCreateShop.StorageKey);

			
			Debug.Log(this.GetType().Name + ": " + PlayerPrefs.GetString(DataMemberCreateShop.StorageKey));
		}
		catch (System.Exception ex)
		{
			Debug.LogException(ex);
			Debug.LogWarning(this.GetType().Name + ":(jsonString) " + responseData.json);
		}
	}
}
