/*
 * Posts a shop recreate call with an element type and a shop type. success is reset to false at
 * each send and becomes true only when the reply succeeds.
 */
using Gu3.Localization;
using System;
using System.Collections;

using UnityEngine;
public class MemberRecreateShop : BaseRequest
{
    public enum ParamType
    {
        ElementType,
        ShopType
    }

    public bool success;

    protected override IEnumerator sendRequest(params object[] args)
    {
        this.success = false;
        // Both arguments must be boxed ints, element type first and shop type second. A boxed long
        // or a string would throw InvalidCastException.
        int shopElementType = (int)args[0];
        int shopType = (int)args[1];
        WWWForm wwwParams = new WWWForm();
        wwwParams.AddField("shop_element_type", shopElementType.ToString());
        wwwParams.AddField("shop_type", shopType.ToString());
        this.initRequest(Velnelix.Settings.URL.RECREATE_SHOP, wwwParams, Timeout);
        yield return this.StartCoroutine(this.wwwRequest());
    }

    protected override void succeedCallBack(ResponseData responseData)
    {
        try
        {
            this.success = true;
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }
}
