/*
 * Shows a unit icon with NGUI widgets assigned in the inspector, loading the portrait texture from
 * the units asset bundle by the unit's skin code. setUnitIcon turns IsOpen off so the loading icon
 * shows while the bundle downloads, then fills in the texture, level and element sprites and turns
 * IsOpen back on. currentUnidId remembers the unit on display, so a repeated call for the same
 * unit only refreshes the level.
 */
using System.Collections;
using UnityEngine;


public class UnitIconNguiHandler: TextureBundleLoader, IUnitIconHandler {
	public UISprite background;
	public UITexture icon;
	public UITexture loadingIcon;
	public UISprite element;
	public GameObject gobjLevel;
	public UILabel labelLevel;
	
	public string currentUnidId = string.Empty;
	
	public void setBackground(string elementType){
		background.spriteName = "frame_background_icon_" + elementType;
		background.enabled = true;
	}
	
	public void setElementType(string elementType){
		element.spriteName = "frame_icon_" + elementType;
		element.enabled = true;
	}
	
	/// <summary>
	/// Level text "0" hides the level block, so calling setUnitIcon with its default level shows no
	/// level.
	/// </summary>
	public void setLevel(string level){
		if (level == "0"){
			gobjLevel.SetActive(false);
		}else{
			gobjLevel.SetActive(true);
			labelLevel.text = level;
		}
	}
	
	public bool IsOpen {
		set{
			background.enabled = value;
			element.enabled = value;
			icon.gameObject.SetActive(value);
			loadingIcon.gameObject.SetActive(!value);
			// Closing also forgets the current unit, so the next setUnitIcon call reloads the icon
			// even for the same id.
			if (!value){
				currentUnidId = string.Empty;
				gobjLevel.SetActive(value);
			}
		}
	}
	
	public IEnumerator setUnitIcon(string unitId, string level = "0") {
		
		if (currentUnidId == unitId){
			setLevel(level);
			yield break;
		}
		
		// An unknown id leaves the icon closed, with only the loading icon visible.
		if (CommData.MasterUnitFriendly == null || !CommData.MasterUnitFriendly.unitItems.ContainsKey(unitId)) {
			Debug.LogWarning("missing master unit data: " + unitId);
			IsOpen = false;
			yield break;
		}
		
		IsOpen = false;
		
		currentUnidId = unitId;
		
		DataUnitBase unit;
		if (CommData.CachedUnits.ContainsKey(unitId)) {
			unit = CommData.CachedUnits[unitId];
		} else {
			unit = CommData.MasterUnitFriendly.unitItems[unitId];
		}
		
		string iconName = unit.skin_code;
		yield return StartCoroutine(DownloadBundle("units", iconName));
	
		LoadTexture(iconName + "_icon");
		
		icon.gameObject.SetActive(true);
		icon.mainTexture = texture;
		// The portrait is drawn at three quarters scale in x and y.
		icon.gameObject.transform.localScale = new Vector3(0.75f, 0.75f, 1);
		
		setLevel(level);
		
		setBackground(unit.element_type.ToString());
		
		setElementType(unit.element_type.ToString());
		IsOpen = true;
	}
}
