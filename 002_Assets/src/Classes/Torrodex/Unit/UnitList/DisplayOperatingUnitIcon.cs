/*
 * Rebuilds the icons under a UIGrid and centres the row. Each generateIcon overload clears the
 * current children and adds one icon per input: cloned from an existing icon, recreated as a sell
 * icon, or instantiated from iconPrefab and filled by UnitIconHandler.setUnitIcon. It then waits
 * for the end of the frame, repositions the grid and shifts it so the first line is centred.
 * uiGrid and mTranform are set in Start, so these coroutines must run after it.
 */
using UnityEngine;

using static Velnelix.ServerResponse.DataMissionSuccess;

using System;
using System.Collections;
using System.Collections.Generic;

[RequireComponent (typeof(UIGrid))]
public class DisplayOperatingUnitIcon : MonoBehaviour
{
	private UIGrid uiGrid;
	private Transform mTranform;
	public GameObject iconPrefab;

	void Start()
	{
		uiGrid = GetComponent<UIGrid>();
		mTranform = transform;
	}

	public IEnumerator generateIcon(List<GameObject> unitIcons)
	{
		cleanOperatingUnitIcons(mTranform);
		foreach(GameObject unit in unitIcons) {
			// A prefab named sell_unit_icon switches to copying textures into sell icons instead
			// of cloning the source objects.
			if (iconPrefab != null && iconPrefab.name == "sell_unit_icon") {
				createSellUnitIcon(unit);
			} else {
				createUnitIcon(unit);
			}
		}
		
		// Destroyed children are removed before the frame is rendered, so waiting here keeps them
		// out of the Reposition.
		yield return new WaitForEndOfFrame();
		uiGrid.Reposition();
		makeCenter(unitIcons.Count);
	}
	
	public IEnumerator generateIcon(DataUnitBase[] items)
	{
		cleanOperatingUnitIcons(mTranform);
		foreach(DataUnitBase item in items) {
			GameObject icon = Instantiate(iconPrefab) as GameObject;
			icon.transform.parent = mTranform;
			icon.transform.localPosition = Vector3.zero;
			icon.transform.localScale = Vector3.one;
			UnitIconHandler iconHandler = icon.GetComponent<UnitIconHandler>();
			// Each icon image loads in its own coroutine, and these are not awaited before the
			// grid is laid out.
			StartCoroutine(iconHandler.setUnitIcon(item.unit_id, item.unit_level.ToString()));
		}
		
		yield return new WaitForEndOfFrame();
		uiGrid.Reposition();
		makeCenter(items.Length);
	}

	public IEnumerator generateIcon(List<RewardUnit> items)
	{
		cleanOperatingUnitIcons(mTranform);
		foreach(RewardUnit item in items) {
			GameObject icon = Instantiate(iconPrefab) as GameObject;
			icon.transform.parent = mTranform;
			icon.transform.localPosition = Vector3.zero;
			icon.transform.localScale = Vector3.one;
			UnitIconHandler iconHandler = icon.GetComponent<UnitIconHandler>();
			StartCoroutine(iconHandler.setUnitIcon(item.unit_id, item.unit_level.ToString()));
		}
		
		yield return new WaitForEndOfFrame();
		uiGrid.Reposition();
		makeCenter(items.Count);
	}
	
	private void createUnitIcon(GameObject unit) {
		GameObject unitIcon = Instantiate(unit) as GameObject;
		changeLayersRecursively(unitIcon.transform, "content");
		Transform selectedNumber = unitIcon.transform.Find("Selected Number");
		if (selectedNumber != null) {
			selectedNumber.gameObject.SetActive(false);
		}
		BtnUnitIconHandler unitIconController = unitIcon.GetComponent<BtnUnitIconHandler>();
		if (unitIconController != null) {
			// The clone is for display only, so the handler that reacts to clicks and long presses
			// is removed.
			Destroy(unitIconController);
		}
		UIButton uiButton = unitIcon.GetComponent<UIButton>();
		if (uiButton != null) {
			// Resets the tint to opaque white so the copy does not keep a selected or disabled
			// colour.
			uiButton.defaultColor = new Color(1,1,1,1);
			uiButton.UpdateColor(true, false);
		}
		unitIcon.transform.parent = mTranform;
		unitIcon.transform.localPosition = Vector3.zero;
		unitIcon.transform.localScale = Vector3.one;
		unitIcon.layer = mTranform.gameObject.layer;
		// Moves the clone and all its children onto the container's layer so they are drawn with
		// the grid.
		changeLayersRecursively(unitIcon.transform, LayerMask.LayerToName(mTranform.gameObject.layer));

		SpriteRenderer[] spriteRenderers = unitIcon.GetComponentsInChildren<SpriteRenderer>();
		foreach(SpriteRenderer child in spriteRenderers) {
			child.sortingOrder = 1;
		}
	}

	public void createSellUnitIcon(GameObject unit) {
		GameObject icon = Instantiate(iconPrefab) as GameObject;
		SellUnitIconHandler iconHandler = icon.GetComponent<SellUnitIconHandler>();
		iconHandler.copyUnitIcon(unit);
		icon.transform.parent = mTranform;
		icon.transform.localPosition = Vector3.zero;
		icon.transform.localScale = Vector3.one;
	}

	private void changeLayersRecursively(Transform trans, string name) {
		trans.gameObject.layer = LayerMask.NameToLayer(name);
		foreach (Transform child in trans) {
			changeLayersRecursively(child, name);
		}
	}

	private void cleanOperatingUnitIcons(Transform mTranform)
	{
		foreach(Transform t in mTranform) {
			Destroy(t.gameObject);
		}
	}

	/// <summary>
	/// Shifts the grid left by half a cell for each extra icon in the first line. With cellWidth
	/// 100 and 3 icons the offset is -50 × 2 = -100, so icons laid out at 0, 100 and 200 have the
	/// middle one at x 0.
	/// </summary>
	private void makeCenter(int count){
		float cellWidth = uiGrid.cellWidth / 2;
		if (count > uiGrid.maxPerLine) {
			count = uiGrid.maxPerLine;
		}
		float pos = -cellWidth * ( count - 1);
		var panelPos = transform.localPosition;
		panelPos.x = pos;
		transform.localPosition = panelPos;
	}
}
