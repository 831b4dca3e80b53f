namespace MessageBox
{
	/// <summary>
	/// 訊息窗內的佈局類型。生成時對應 "Layout_" + 名稱 的佈局元件。
	/// </summary>
	public enum ELayout
	{
		Normal,
		Shop,
		SpriteLayout,
		AtlasSprite,
		UnitIcon,
		FriendInvite,
		FairyNoticeLayout,
	}
}
