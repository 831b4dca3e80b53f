using System.Collections;
using UnityEngine;

/// <summary>
/// 装備の画像をバンドルから読み込んでUITextureに貼る
/// </summary>
public class VELNELIXEquipLoadToTexture : TextureBundleLoader {
	public	UITexture			self;

	string	currCode	= string.Empty;

	/// <summary>
	/// 装備コードの画像を読み込んで表示する
	/// </summary>
	/// <param name="eqptCode">装備コード</param>
	public void setCode(string eqptCode) {
		StartCoroutine(loadTexture(eqptCode));
	}

	IEnumerator loadTexture(string eqptCode) {
		if (currCode == eqptCode)
			yield break;
		currCode = eqptCode;

		yield return StartCoroutine(DownloadBundle("equipment", eqptCode));

		LoadTexture(eqptCode);
		self.mainTexture = texture;
	}
}
