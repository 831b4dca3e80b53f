using System.Collections;

/// <summary>
/// ダウンロードキュー(CheckDownloadsDataManagerが順に起動する).
/// </summary>
public interface IDownloadQueue {
	// ダウンロード開始関数.
	IEnumerator StartDownload();
}
