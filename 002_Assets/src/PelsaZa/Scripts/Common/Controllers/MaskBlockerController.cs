/*
 * Dims the screen with a blocker sprite, can also show a mask and a border rectangle, and turns
 * clicks on the blocker into tutorial next-step messages. Awake only hooks the click of
 * maskBlockerView. currentMaskView decides which view BlockScreen changes.
 */
using UnityEngine;
using System.Collections.ObjectModel;

public class MaskBlockerController : MonoBehaviour {
	public MaskBlockerView maskBlockerView;
	public MaskBlockerView maskBlockerView2;
	public  MaskBlockerView currentMaskView;
	bool enableBlockClick = true;
	public Color32 color = new Color32(0,0,0,154);
	void Awake(){
		maskBlockerView.eventListener.onClick = BlockerClicked;
		currentMaskView = maskBlockerView;
	}

	/// <summary>
	/// A Rect with zero width or height hides that element, so the default Rect values hide both
	/// the mask and the border.
	/// </summary>
	public void BlockScreen(bool open, bool enableClick = true, Rect maskSettings = default(Rect), Rect borderSettings = default(Rect)){
		currentMaskView.blocker.GetComponent<SpriteRenderer> ().color = color;
		currentMaskView.blocker.SetActive (open);
		this.enableBlockClick = enableClick;
		if (open && maskSettings.width != 0 && maskSettings.height != 0) {
			currentMaskView.mask.transform.localScale = new Vector3 (maskSettings.width, maskSettings.height, 1);
			// The mask is placed at z = -2, in front of the blocker.
			currentMaskView.mask.transform.localPosition = new Vector3 (maskSettings.x, maskSettings.y,-2f);
			currentMaskView.mask.SetActive(true);
		} else {
			currentMaskView.mask.SetActive(false);
		}
		if (open && borderSettings.width != 0 && borderSettings.height != 0) {
			// The border size is cast to whole numbers for the sprite's width and height.
			currentMaskView.borderSprite.width = (int)borderSettings.width;
			currentMaskView.borderSprite.height = (int)borderSettings.height;
			currentMaskView.borderSprite.transform.localPosition = new Vector3(borderSettings.x, borderSettings.y, currentMaskView.borderSprite.transform.localPosition.z);
			currentMaskView.borderSprite.gameObject.SetActive (true);
		} else {
			currentMaskView.borderSprite.gameObject.SetActive (false);
		}

	}

	void BlockerClicked(GameObject go){
		Debug.Log ("enableBlockClick: " + this.enableBlockClick);
		// Clicks do nothing if the last BlockScreen call passed enableClick as false.
		if (this.enableBlockClick == true) {
			// The message name is given as a string with an empty payload.
			MessageManager.Instance.SendToListeners (new Message("TutorialManager.MSG_NextStep", string.Empty));
		}
	}
} 
