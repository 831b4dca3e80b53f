using UnityEngine;

namespace MessageBox
{
	/// <summary>
	/// 對話指引所使用的通知窗的的佈局。
	/// </summary>
	/// 沿用 <see cref="MessageBox.Normal" />。
	public class FairyNoticeLayout : Normal
	{
	}
}
