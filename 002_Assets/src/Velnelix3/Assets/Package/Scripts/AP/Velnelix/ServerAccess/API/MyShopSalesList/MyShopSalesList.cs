/*
 * Requests the player's shop sales list, saves the raw reply under the DataEqptWeaponBuy storage
 * key, and logs the PlayerPrefs string at velnelix_playerprefs_key_equipment_weapon_buy. Start is
 * empty, so the request runs only when a caller starts it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
using System;
using String = System.String;
using Object = UnityEngine.Object;
using MiniJSON;
using Newtonsoft.Json;

using Velnelix;
using Velnelix.Settings;

public class MyShopSalesList : BaseRequest
{
	public  MyShopSalesList () : base()
	{
	}

	void Start ()
	{
		
	}
	
	protected override IEnumerator sendRequest (params object[] args)
	{
		initRequest (URL.getMY_SHOP_SALES_LIST (), null, Timeout);
		
		yield return StartCoroutine (wwwRequest ());
	}
	
	protected override void succeedCallBack (ResponseData responseData)
	{
		responseData.save(LocalStorage<DataEqptWeaponBuy>.StorageKey);
		Debug.Log (  PlayerPrefs.GetString("velnelix_playerprefs_key_equipment_weapon_buy"));
		
	}
}
