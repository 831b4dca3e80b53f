/*
 * Keeps a ring of children looping as the centred child changes. On each change it moves the
 * children half the list away on either side so they sit beside the new centre. Each child's name
 * must parse as its own index in listChild.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndlessDragController : MonoBehaviour {
	public List<GameObject> listChild;
	public Vector3 viewGap = Vector3.zero;
	protected VELNELIXCenterOnChild centerOnChild;

	void Awake() {
		centerOnChild = GetComponent<VELNELIXCenterOnChild>();
		centerOnChild.ChangeCenterFunction += OnCenterChanged;
	}

	protected virtual void OnCenterChanged() {
		// E.g. 3 children with "0" centred: half is 1, child 2 goes to pos − viewGap and child 1
		// to pos + viewGap.
		int halfCount = listChild.Count / 2;
		int centeredObjIndex = int.Parse(centerOnChild.centeredObject.name);
		int left = CorrectIndex(centeredObjIndex - halfCount);
		int right = CorrectIndex(centeredObjIndex + halfCount);

		Vector3 pos = centerOnChild.centeredObject.transform.localPosition;
		listChild[left].transform.localPosition = pos - viewGap * halfCount;
		listChild[right].transform.localPosition = pos + viewGap * halfCount;
	}

	int CorrectIndex(int val) {
		if (val % this.listChild.Count == 0) {
			val = 0;
		} else if (val < 0) {
			val = this.listChild.Count + (val % this.listChild.Count);
		} else if (val > this.listChild.Count - 1) {
			val = val % this.listChild.Count;
		}
		return val;
	}
}
