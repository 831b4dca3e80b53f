using System;
using System.Collections;
using UnityEngine;
using Newtonsoft.Json.Linq;
using Velnelix.ServerAccess;

/// <summary>
/// 順番に実行される処理。標準では同じGameObjectのAPIリクエストを実行する。
/// </summary>
public class Task : MonoBehaviour
{
	/// <summary>
	/// 処理が成功したかどうか
	/// </summary>
	public bool isComplete;

	/// <summary>
	/// 失敗した時のエラーコード
	/// </summary>
	public string errorCode = string.Empty;

	public virtual IEnumerator execute ()
	{
		BaseRequest api = GetComponent<BaseRequest> ();
		yield return StartCoroutine (api.request ());

		isComplete = api.isDataDawnloaded;
		if (!isComplete) {
			errorCode = ParseErrorCode (api.errorMessage);
		}
	}

	public static GameObject StaminaRecovery { get { return Create<APIStaminaRecover> ("StaminaRecovery"); } }

	public static GameObject PvpTicketRecovery { get { return Create<APIPvpTicketRecover> ("PvpTicketRecovery"); } }

	public static GameObject ExtendUnitCapacity { get { return Create<APIExtendUnitCapacity> ("ExtendUnitCapacity"); } }

	public static GameObject ExtendWeaponCapacity { get { return Create<APIExtendWeaponCapacity> ("ExtendWeaponCapacity"); } }

	public static GameObject ExtendArmorCapacity { get { return Create<APIExtendArmorCapacity> ("ExtendArmorCapacity"); } }

	public static GameObject ExtendAccessoryCapacity { get { return Create<APIExtendAccessoryCapacity> ("ExtendAccessoryCapacity"); } }

	public static GameObject ExtendFriendCapacity { get { return Create<APIExtendFriendCapacity> ("ExtendFriendCapacity"); } }

	public static GameObject RefreshMemberMe { get { return Create<Velnelix.ServerAccess.MemberMe> ("RefreshMemberMe"); } }

	private static GameObject Create<T> (string name) where T : BaseRequest
	{
		GameObject taskObject = new GameObject (name);
		taskObject.AddComponent<T> ();
		taskObject.AddComponent<Task> ();
		return taskObject;
	}

	private static string ParseErrorCode (string errorMessage)
	{
		try {
			JToken errorCode = JObject.Parse (errorMessage) ["error_code"];
			return errorCode == null ? string.Empty : errorCode.ToString ();
		} catch (Exception) {
			return string.Empty;
		}
	}
}
