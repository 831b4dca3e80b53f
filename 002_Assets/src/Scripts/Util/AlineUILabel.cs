/*
 * Every frame, places this object against the left or right edge of a target label, using the
 * label's pivot and x scale to find that edge.
 */
using UnityEngine;

public class AlineUILabel : MonoBehaviour {
	public enum State
	{
		Right,
		Left,
	}
	public State state;
	public UILabel targetLabel;

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		if(targetLabel == null){
			return;
		}
		Vector3 curLabelWidth = Vector3.zero;
		Vector3 shiftWidth = Vector3.zero;
		// With width 100, scale 1 and a centre pivot, both offsets are 50; pivots other than left,
		// centre and right leave both offsets at zero.
		switch(targetLabel.pivot){
		case UIWidget.Pivot.Left :
			curLabelWidth = Vector3.zero;
			shiftWidth = new Vector3(targetLabel.width, 0, 0)*targetLabel.transform.localScale.x;
			break;
		case UIWidget.Pivot.Center :
			curLabelWidth = new Vector3(targetLabel.width/2, 0, 0)*targetLabel.transform.localScale.x;;
			shiftWidth = new Vector3(targetLabel.width/2, 0, 0)*targetLabel.transform.localScale.x;
			break;
		case UIWidget.Pivot.Right :
			curLabelWidth = new Vector3(targetLabel.width, 0, 0)*targetLabel.transform.localScale.x;
			shiftWidth = Vector3.zero;
			break;
		}
		switch(state){
		case State.Right :
			this.transform.localPosition = targetLabel.transform.localPosition + shiftWidth;
			break;
		// Left subtracts the distance to the label's left edge; Right adds the distance to its
		// right edge.
		case State.Left :
			this.transform.localPosition = targetLabel.transform.localPosition - curLabelWidth;
			break;
		}
	}
}
