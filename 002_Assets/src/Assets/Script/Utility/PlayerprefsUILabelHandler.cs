/*
 * Fills the label once, at Start, with the PlayerPrefs string under playerPrefsKey, or empty text
 * if the key is unset.
 */
using UnityEngine;

[RequireComponent (typeof(UILabel))]
public class PlayerprefsUILabelHandler : MonoBehaviour {
	
	public string playerPrefsKey;
	
	private UILabel uiLabel;
	
	// Use this for initialization
	void Start () {
		uiLabel = GetComponent<UILabel>();
		uiLabel.text = PlayerPrefs.GetString(playerPrefsKey);
	}
}
