using UnityEngine;

/// <summary>
/// 確認用のウィンドウを出す
/// </summary>
public class CheckWindowsManager {
    /// <summary>
    /// メッセージとOKボタンだけのウィンドウ
    /// </summary>
    public static void CreateCheckWindowModel00( string message ) {
        Debug.LogWarning( message );
        new MessageBox.OneClick() {
            contentLabel = message
        }.Display();
    }
}
