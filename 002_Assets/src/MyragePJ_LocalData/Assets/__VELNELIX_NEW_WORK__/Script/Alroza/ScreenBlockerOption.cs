/// <summary>
/// モーダルウィンドウ表示中の画面ブロッカーの扱い
/// </summary>
public enum ScreenBlockerOption {
	None,
	Block,
}
