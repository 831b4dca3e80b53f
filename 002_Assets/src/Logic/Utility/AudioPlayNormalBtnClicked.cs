using UnityEngine;
using Constants;

/// <summary>
/// ボタン音再生です。
/// </summary>
public class AudioPlayNormalBtnClicked : MonoBehaviour {

	/// <summary>
	/// ボタンが押下された。
	/// </summary>
	protected virtual void OnClick()
	{
		// Sends the const value directly, so no AudioRes field lookup happens on this path.
		MessageManager.Instance.SendToListeners(new Message("AudioCenter.PlaySE", AudioRes.SE_Click), null);
	}
}
