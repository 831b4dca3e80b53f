/*
 * Fills an equipment icon from an equipment record. The background and element frame textures are
 * loaded synchronously from Resources, using the item's element requirement in the path. The item
 * picture is downloaded through imageLoader in a coroutine that assigns the texture once the
 * download finishes. When ifHaveElement is set, the image name comes from ElemTools; otherwise the
 * full equipment code is used.
 */
using System.Collections;
using UnityEngine;
using static VELNELIX;

/// <summary>
/// EquipmentIconの情報を表示するコンポーネントのクラス
/// </summary>
public class EquipmentIconHandler : EqptImageLoader
{
	// 文字列切り出し連携
	private const int IGNORE_LENGTH = 2;

	// 属性要求なし等の設定登録
	public bool ifHaveElement = false;
	// アタッチしているオブジェクト。データの  入れ替えを行う。
	public UITexture backgroundTexture;
	public UITexture itemTexture;
	public UITexture elementTexture;
	/// <summary>
	/// A separately assigned loader that does the download and exposes the resulting sprite; it is
	/// not this instance, even though the class derives from EqptImageLoader.
	/// </summary>
	public EqptImageLoader imageLoader;
	
	/// <summary>
	/// アイテムデータベースから、本体、サイドテクスチャの設定を行う。
	/// </summary>
	/// <param name="equipment"></param>
	public void setItem( DataEquipmentBase.EqptBase equipment)
	{
		//もとファイルが一覧に使っているので、Resourcesから再読み込み。
		backgroundTexture.mainTexture=Resources.Load(string.Format("img/unit/frame_background_icon_{0}", equipment.getElementRequirement()), typeof (Texture2D)) as Texture2D;

		if (!ifHaveElement)
		{
			// The coroutine is started by method name, so renaming loadItemSprite still compiles
			// but the coroutine no longer starts. Substring(0, Length) passes the whole code.
			StartCoroutine ("loadItemSprite",equipment.eqpt_code.Substring(0, equipment.eqpt_code.Length));
		}
		else
		{
			string getImageName=string.Empty;
			ElemTools.getImageNameFromEqptCode(equipment.eqpt_code,ref getImageName);
	        StartCoroutine ("loadItemSprite",getImageName);
		}

		elementTexture.mainTexture=Resources.Load(string.Format("img/unit/frame_icon_{0}",equipment.getElementRequirement()), typeof (Texture2D)) as Texture2D;
	}

	private IEnumerator loadItemSprite(string code)
	{
		yield return StartCoroutine (imageLoader.downloadImage (code));
		// The item texture keeps its previous image until the download yields and the sprite's
		// texture is copied over.
		itemTexture.mainTexture = imageLoader.sprite.texture;
	}
}
