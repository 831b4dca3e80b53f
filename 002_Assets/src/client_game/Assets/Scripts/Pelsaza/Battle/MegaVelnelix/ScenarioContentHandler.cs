using UnityEngine;

/// <summary>
/// シナリオ（演者・演者名・台詞・背景）を表示する
/// </summary>
public class ScenarioContentHandler : MonoBehaviour
{
	public ScenarioTextureLoader performerLoader;
	public ScenarioTextureLoader backgroundLoader;
	public UILabel performerNameLabel;
	public UILabel dialogLabel;

	/// <summary>
	/// null の項目は今の表示のまま変えない。
	/// isLocalStorage なら画像を端末内（Resources）から、そうでなければアセットバンドルから読み込む
	/// </summary>
	public void SetScenarioContent(string performerImage, string performerName, string dialog, string backgroundImage, bool isLocalStorage)
	{
		if (performerName != null)
		{
			performerNameLabel.text = performerName;
		}
		if (dialog != null)
		{
			dialogLabel.text = dialog;
		}
		if (!string.IsNullOrEmpty(performerImage))
		{
			SetImage(performerLoader, performerImage, isLocalStorage);
		}
		if (!string.IsNullOrEmpty(backgroundImage))
		{
			SetImage(backgroundLoader, backgroundImage, isLocalStorage);
		}
	}

	private void SetImage(ScenarioTextureLoader loader, string imageName, bool isLocalStorage)
	{
		if (isLocalStorage)
		{
			Texture2D texture = Resources.Load(imageName, typeof(Texture2D)) as Texture2D;
			loader.uiTexture.mainTexture = texture;
			loader.uiTexture.enabled = texture != null;
		}
		else
		{
			loader.StartCoroutine(loader.SetLoaderDataAndStart(imageName, false, false));
		}
	}
}
