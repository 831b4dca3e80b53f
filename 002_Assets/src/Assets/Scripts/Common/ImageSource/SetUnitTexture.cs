/*
 * Draws a unit or equipment icon, its element frame, its frame background and a level label into
 * NGUI UITexture/UILabel slots and SpriteRenderer slots. SetCode starts a coroutine that first
 * tries a UnitIconHandler, which is instantiated from prefabUnitLite on demand. When no prefab is
 * assigned, it falls back to SetUnitIconSeparately instead. That method downloads the picture
 * through a child loader created once and reused, then loads frame sprites from Resources by
 * element.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SetUnitTexture : MonoBehaviour
{
	public UILabel level;
	public UITexture back;
	public UITexture icon;
	public UITexture type;

	public SpriteRenderer spriteBack;
	public SpriteRenderer spriteIcon;
	public SpriteRenderer spriteType;

	public GameObject prefabUnitLite;
	protected UnitIconHandler _unitIconHandler;

	/// <summary>
	/// The handler is created on first access, and only if prefabUnitLite is set. The instance is
	/// parented under this object, reset to unit scale and moved onto the parent's layer. With no
	/// prefab this stays null, which sends setUnitIcon down the legacy path.
	/// </summary>
	protected UnitIconHandler unitIconHandler {
		get {
			if(_unitIconHandler == null && prefabUnitLite != null) {
				GameObject unitLite = UITools.createPrefab (prefabUnitLite, transform);
				unitLite.transform.localScale = Vector3.one;
				UITools.setLayer (unitLite, unitLite.transform.parent.gameObject.layer);
				_unitIconHandler = unitLite.GetComponent<UnitIconHandler>();
			}

			return _unitIconHandler;
		}
	}

	private UnitImageLoader imageLoader = null;
	private UnitImageLoader ImageLoader
	{
		get
		{
			if (imageLoader == null)
			{
				GameObject unitimageloader = new GameObject();
				unitimageloader.transform.parent = transform;
				imageLoader = unitimageloader.AddComponent<UnitImageLoader>();
				imageLoader.iconType = UnitImageLoader.Size.Icon;
			}
			return imageLoader;
		}
	}

	private EqptImageLoader eqptimageLoader = null;
	private EqptImageLoader EqptImageLoader
	{
		get
		{
			if (eqptimageLoader == null)
			{
				GameObject eqptimageloader = new GameObject();
				eqptimageloader.transform.parent = transform;
				eqptimageLoader = eqptimageloader.AddComponent<EqptImageLoader>();
			}
			return eqptimageLoader;
		}
	}

	/// <summary>
	/// Returns at once, and the icon appears when the coroutine finishes. Only the legacy path
	/// reads ifUnit_.
	/// </summary>
	public void SetCode(bool ifUnit_, string unitId_, string level_)
	{
		StartCoroutine(setUnitIcon(ifUnit_, unitId_, level_));
	}

	public void SetEquipedIcon(bool show)
	{
		if(unitIconHandler != null) {
			unitIconHandler.SetEquipedIcon(show);
		}
	}

	private IEnumerator setUnitIcon(bool ifUnit_, string unitId_, string level_)
	{
		// The level label must be assigned even here, because this path hides it and the handler
		// sets the level text after its icon coroutine completes.
		if(unitIconHandler != null) {
			level.gameObject.SetActive (false);
			yield return StartCoroutine(unitIconHandler.setUnitIcon(unitId_, level_));
			unitIconHandler.setLevelByText (level_);
		}
		else {
			yield return StartCoroutine(SetUnitIconSeparately(ifUnit_, unitId_, level_));
		}
	}

	/// <summary>
	/// Takes two characters starting four from the end, so "AB12RE34" (length 8) gives Substring(4,
	/// 2) = "RE". Codes shorter than four characters throw ArgumentOutOfRangeException.
	/// </summary>
	private CommTypes.EnumElemType getElementType(string eqptCode)
	{
		string item = eqptCode.Substring(eqptCode.Length - 4, 2);
		return ElemTools.transElemShortStrToEnum(item);
	}

	/// <summary>
	/// unitIconHandlerがない場合は旧バージョン
	/// </summary>
	/// <returns>The unit icon separately.</returns>
	/// <param name="ifUnit_">If unit.</param>
	/// <param name="unitId_">Unit identifier.</param>
	/// <param name="level_">Level.</param>
	private IEnumerator SetUnitIconSeparately(bool ifUnit_, string unitId_, string level_)
	{
		string element_type_ = string.Empty;
		if (ifUnit_)
		{
			//ユニット
			yield return StartCoroutine(ImageLoader.downloadImage(unitId_));
			element_type_ = CommData.MasterUnitFriendly.unitItems[unitId_].element_type.ToString();
			level.text = "Lv:" + level_;
			level.gameObject.SetActive (true);

			if(icon != null) {
				icon.gameObject.SetActive(true);
				icon.mainTexture = ImageLoader.texture;
			}
			if(spriteIcon != null) {
				spriteIcon.gameObject.SetActive(true);
				// The pivot is at the centre (0.5, 0.5) with 1 pixel per unit, so a 128-pixel-wide
				// texture spans 128 world units.
				spriteIcon.sprite = Sprite.Create(ImageLoader.texture, new Rect(0, 0, ImageLoader.texture.width, ImageLoader.texture.height), Vector2.one * 0.5f, 1);
			}
		}
		else
		{
			//装備品
			CommTypes.EnumElemType elemType = CommTypes.EnumElemType.None;
			ElemTools.getElemTypeFromEqptCode(unitId_, ref elemType);
			// The enum's number, not its name, goes into the Resources path below: Flame gives
			// "1", so the frame asset is img/unit/frame_icon_1. On this branch the level label is
			// left as it was.
			element_type_ = ((int)elemType).ToString();
			string imgName_ = string.Empty;
			ElemTools.getImageNameFromEqptCode (unitId_, ref imgName_);
			yield return StartCoroutine(EqptImageLoader.downloadIconImage(imgName_));

			if(icon != null) {
				icon.gameObject.SetActive(true);
				icon.mainTexture = EqptImageLoader.texture;
			}
			if(spriteIcon != null) {
				spriteIcon.gameObject.SetActive(true);
				spriteIcon.sprite = Sprite.Create(EqptImageLoader.texture, new Rect(0, 0, EqptImageLoader.texture.width, EqptImageLoader.texture.height), Vector2.one * 0.5f, 1);
			}
		}

		const string commonPath = "img/unit/";
		string resourcesLocation = commonPath + "frame_icon_" + element_type_;
		// Resources.Load returns null when no asset exists at the path. Each slot below is then
		// left untouched, except spriteType, which is hidden.
		Sprite unitType_ = Resources.Load(resourcesLocation, typeof(Sprite)) as Sprite;
		resourcesLocation = commonPath + "frame_background_icon_" + element_type_;
		Sprite background_ = Resources.Load(resourcesLocation, typeof(Sprite)) as Sprite;

		if(type != null && unitType_ != null) {
			type.mainTexture = unitType_.texture;
			type.gameObject.SetActive (true);
		}
		if(spriteType != null && unitType_ != null) {
			spriteType.gameObject.SetActive(true);
			spriteType.sprite = Sprite.Create(unitType_.texture, new Rect(0, 0, unitType_.texture.width, unitType_.texture.height), Vector2.one * 0.5f, 1);
		}
		else if(spriteType != null) {
			spriteType.gameObject.SetActive(false);
		}
		if(back != null && background_ != null) {
			back.mainTexture = background_.texture;
			back.gameObject.SetActive (true);
		}
		if(spriteBack != null && background_ != null) {
			spriteBack.gameObject.SetActive(true);
			spriteBack.sprite = Sprite.Create(background_.texture, new Rect(0, 0, background_.texture.width, background_.texture.height), Vector2.one * 0.5f, 1);
		}
	}
}
