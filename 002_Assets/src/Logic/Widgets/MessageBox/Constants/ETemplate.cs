namespace MessageBox
{
	/// <summary>
	/// 訊息窗的功能型態類型。
	/// </summary>
	public enum ETemplate
	{
		Notice,
		OneClick,
		Confirm,
		FairyNotice,
	}
}
