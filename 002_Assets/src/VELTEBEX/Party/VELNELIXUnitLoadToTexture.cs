using System.Collections;
using UnityEngine;

/// <summary>
/// ユニットの画像をバンドルから読み込んでUITextureに貼る
/// </summary>
public class VELNELIXUnitLoadToTexture : TextureBundleLoader {
	public	UITexture			self;
	// 読み込む画像の種類
	public	UnitImageLoader.Size	imageType		= UnitImageLoader.Size.Icon;
	// 非アクティブ時の色
	public	Color				inactiveColor	= new Color(0.5f, 0.5f, 0.5f, 1.0f);

	string	currSkinCode	= string.Empty;

	/// <summary>
	/// スキンコードの画像を読み込んで表示する
	/// </summary>
	/// <param name="skinCode">スキンコード</param>
	/// <param name="size">ユニットのサイズ</param>
	/// <param name="isActive">falseの時は暗く表示する</param>
	public void setSkinCode(string skinCode, int size, bool isActive) {
		self.color	= isActive ? Color.white : inactiveColor;
		StartCoroutine(loadTexture(skinCode));
	}

	IEnumerator loadTexture(string skinCode) {
		if (currSkinCode == skinCode)
			yield break;
		currSkinCode = skinCode;

		yield return StartCoroutine(DownloadBundle("units", skinCode));

		LoadTexture(skinCode + "_" + CommTools.IconSizeToImageName(imageType));
		self.mainTexture = texture;
	}
}
