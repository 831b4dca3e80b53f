/*
 * Posts a member name to the name-check endpoint, using isWWW to show the request is running; a
 * failed request clears the name on the stored parameter object.
 */
using UnityEngine;
using System.Collections;
using Velnelix.RequestParameter;

public class APIMemberName : BaseRequest {

	public bool isWWW;

	private ParamMemberName paramMemberName;

	protected override IEnumerator sendRequest(params object[] args) {
		// args[0] must be a ParamMemberName, or the cast throws.
		paramMemberName = (ParamMemberName)args[0];
		
		WWWForm param = ParameterTool.ConvertToWWWForm(paramMemberName);
		
		initRequest(Velnelix.Settings.URL.CHECK_MEMBER_NAME, param, 40f);
		isWWW = true;
		yield return StartCoroutine(wwwRequest());
	}

	protected override void wwwFailedCallBack(ResponseData responseData) {
		// err member_name duplication
		paramMemberName.member_name = string.Empty;
		isWWW = false;
	}

	protected override void succeedCallBack(ResponseData responseData) {
		isWWW = false;
	}
}
