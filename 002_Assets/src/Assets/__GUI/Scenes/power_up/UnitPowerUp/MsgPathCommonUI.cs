/// <summary>
/// CommonUI のメッセージ名
/// </summary>
public class MsgPathCommonUI
{
    public const string NaviBarMoveToTop = "CommonUI.NaviBarMoveToTop";
    public const string DragCameraScrollToTop = "CommonUI.DragCameraScrollToTop";
    public const string DisplayButtonBackToDeck = "CommonUI.DisplayButtonBackToDeck";
}
