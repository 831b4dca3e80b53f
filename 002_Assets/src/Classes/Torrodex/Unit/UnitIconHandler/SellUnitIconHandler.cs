/*
 * Fills a UI-texture sell icon for a unit, either from master data and a downloaded image or by
 * copying the textures and level of an existing sprite-based icon. The element type picks both the
 * background and element images from Resources, and a level of "0" hides the level display.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SellUnitIconHandler : UnitImageLoader
{
	public string unitId{ get; set; }
	public string level{ get; set; }

	private void setBackground(string elementType) {
		UITexture texture = transform.Find("Sprite Background").GetComponent<UITexture>();
		string resourcesPath = "img/unit/frame_background_icon_" + elementType;
		// Loads the Sprite under Resources and uses its texture; when the asset is missing, the
		// texture is set to null and a warning is logged.
		texture.mainTexture = Resources.Load(resourcesPath, typeof(Sprite)) as Sprite != null ? (Resources.Load(resourcesPath, typeof(Sprite)) as Sprite).texture : null;
		if (texture.mainTexture == null) {
			Debug.LogWarning("missing resources: " + resourcesPath);
		}
	}
	
	private void setElementType(string elementType) {
		UITexture texture = transform.Find("Sprite Element Type").GetComponent<UITexture>();
		string resourcesPath = "img/unit/frame_icon_" + elementType;
		texture.mainTexture = Resources.Load(resourcesPath, typeof(Sprite)) as Sprite != null ? (Resources.Load(resourcesPath, typeof(Sprite)) as Sprite).texture : null;
		if (texture.mainTexture == null) {
			Debug.LogWarning("missing resources: " + resourcesPath);
		}
	}
	
	private void setLevel(string level) {
		if (level == "0") {
			// Hiding is best effort: if there is no Level child, the exception is swallowed.
			try {
				transform.Find("Level").gameObject.SetActive(false);
			} catch {}
			return;
		}
		
		UISpriteNumberGenerator levelSprite = transform.Find("Level/Level Number").GetComponent<UISpriteNumberGenerator>();
		levelSprite.generate(level);
	}
	
	public IEnumerator setUnitIcon(string unitId, string level="0") {
		this.unitId = unitId;
		this.level = level;
		if (CommData.MasterUnitFriendly == null || !CommData.MasterUnitFriendly.unitItems.ContainsKey(unitId)) {
			Debug.LogWarning("missing master unit data: " + unitId);
			yield break;
		}
		
		// Waits for the inherited download to finish so that sprite is set before its texture is
		// used.
		yield return StartCoroutine(downloadImage(unitId));

		DataUnitBase unit = CommData.MasterUnitFriendly.unitItems[unitId];
		
		UITexture spriteRenderer = transform.Find("Icon").GetComponent<UITexture>();
		spriteRenderer.mainTexture = sprite.texture;
		setLevel(level);
		setBackground(unit.element_type.ToString());
		setElementType(unit.element_type.ToString());
	}
	
	/// <summary>
	/// The source icon needs children named Icon, Sprite Background and Sprite Element Type with
	/// SpriteRenderers, plus a UnitIconHandler that supplies the level.
	/// </summary>
	public void copyUnitIcon(GameObject unit) {
		UnitIconHandler iconHandler = unit.GetComponent<UnitIconHandler>();
		setTexture(unit, "Icon");
		setTexture(unit, "Sprite Background");
		setTexture(unit, "Sprite Element Type");
		setLevel(iconHandler.level);
	}
	
	private void setTexture(GameObject unit, string name) {
		SpriteRenderer bgRenderer = unit.transform.Find(name).GetComponent<SpriteRenderer>();
		UITexture spriteTexture = transform.Find(name).GetComponent<UITexture>();
		spriteTexture.mainTexture = bgRenderer.sprite.texture;
	}
}
