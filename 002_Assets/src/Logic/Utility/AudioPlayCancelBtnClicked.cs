/*
 * On click, posts a PlaySE message carrying the cancel sound effect's name.
 */
using UnityEngine;
using Constants;

/// <summary>
/// 戻るボタンの音を再生する。
/// </summary>
public class AudioPlayCancelBtnClicked : MonoBehaviour {

	/// <summary>
	/// 戻るボタンが押下した
	/// </summary>
	protected virtual void OnClick()
	{
		MessageManager.Instance.SendToListeners(new Message("AudioCenter.PlaySE", AudioRes.SE_Cancel), null);
	}
}
