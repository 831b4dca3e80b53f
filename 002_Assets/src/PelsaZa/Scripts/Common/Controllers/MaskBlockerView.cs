/*
 * Holds the blocker, mask, border sprite and click listener that MaskBlockerController controls.
 */
using UnityEngine;

public class MaskBlockerView : MonoBehaviour {
	public GameObject blocker;
	public GameObject mask;
	public UISprite borderSprite;
	public UIEventListener eventListener;
}
