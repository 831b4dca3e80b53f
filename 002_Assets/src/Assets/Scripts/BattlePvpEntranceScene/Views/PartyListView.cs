/*
 * Holds the party root objects and refills each root's unit icons. Awake caches each root's Unit
 * Icon List child in a list parallel to parties, so one rootIndex addresses both. SetupParty
 * clears a root's icons and waits until they are gone. It then requests new icons from the icon
 * pool, whose callback names each icon, sets its layer and arranges it in the grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PartyListView : MonoBehaviour {
	public GameObject[] parties;
	public GameObject prefabUnitIcon;
	protected List<GameObject> unitIconList;
	
	void Awake() {
		this.unitIconList = new List<GameObject>();
		foreach(GameObject party in this.parties) {
			this.unitIconList.Add(party.transform.Find("Unit Icon List").gameObject);
		}
	}

	public void SetupParty(int index, string[] memberUnitIds) {
		StartCoroutine(this.SetupUnitIcon(index, memberUnitIds));
	}
	
	public void Slide(int rootIndex, Vector3 dest) {
		TweenPosition.Begin(this.parties[rootIndex], 0.3f, dest);
	}
	
	public void Move(int rootIndex, Vector3 pos) {
		this.parties[rootIndex].transform.localPosition = pos;
	}
	
	protected IEnumerator SetupUnitIcon(int rootIndex, string[] memberUnitIds) {
		// Creation starts only after the clear has finished, so old and new icons do not share the
		// grid.
		yield return StartCoroutine(ClearUnitIcon(rootIndex));
		yield return StartCoroutine(CreateUnitIcon(rootIndex, memberUnitIds));
	}

	protected IEnumerator CreateUnitIcon(int rootIndex, string[] memberUnitIds) {
		for (int i = 0; i < memberUnitIds.Length; i++) {
			string unit_id = string.Empty;
			string unit_level = string.Empty;
			string memberUnitId = memberUnitIds[i];
			// An id missing from the unit list still requests an icon, using an empty id and
			// level.
			if (CommData.UnitList.unitItems.ContainsKey(memberUnitId)) {
				DataUnitList.DataUnitItem unitData = CommData.UnitList.unitItems[memberUnitId];
				unit_id = unitData.unit_id;
				unit_level = unitData.unit_level.ToString();
			}

			UnitIconRuntimePool.GetUnitIcon(
			    unit_id,
			    unit_level,
			    unitIconList[rootIndex].transform,
			    Vector3.zero,
			    Vector3.one,
			    (icon) => { IconCreatedCallback(i, icon); }
			);
		}
		yield return new WaitForSeconds(0);
	}
	
	protected IEnumerator ClearUnitIcon(int rootIndex) {
		foreach (Transform child in this.unitIconList[rootIndex].transform) {
			GameObject.Destroy(child.gameObject);
		}
		// Destroy takes effect only at the end of the frame, so the child count is polled every
		// 0.1 s until it reaches zero.
		while (this.unitIconList[rootIndex].transform.childCount > 0) {
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(0);
	}
	
	void IconCreatedCallback(int index, Transform icon) {
		// Two-digit name from the received index, e.g. 3 becomes "03".
		icon.gameObject.name = index.ToString("D2");
		icon.gameObject.layer = icon.parent.gameObject.layer;
		Reposition(icon);
	}

	void Reposition(Transform icon) {
		UIGrid grid = icon.parent.gameObject.GetComponent<UIGrid>();
		if (grid != null) {
			grid.Reposition();
		}
	}
}
