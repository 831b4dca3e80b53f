/*
 * Places a tooltip, sizes its background and label, and shows either an up arrow or a down arrow.
 */
using UnityEngine;

public class SmallTipView : MonoBehaviour
{
	public GameObject upArrow;
	public GameObject downArrow;
	public UISprite background;
	public UILabel label;
	public enum ArrowDirection {
		Up,Down
	}
	public void SetTip(string txt, Vector2 pos, Vector2 size, ArrowDirection arrow){
		transform.localPosition = new Vector3 (pos.x, pos.y, 0);
		if (arrow == ArrowDirection.Down) {
			upArrow.SetActive(false);
			downArrow.SetActive(true);
		} else {
			upArrow.SetActive(true);
			downArrow.SetActive(false);
		}
		background.width = (int)size.x;
		background.height = (int)size.y;
		// The label is inset from the background. For example, a 300 × 120 background gives a
		// label of 280 × 70.
		label.width = (int) size.x - 20;
		label.height = (int)size.y - 50;
		label.text = txt;
	}

	public void Display(bool enable){
		this.gameObject.SetActive (enable);
	}
}
