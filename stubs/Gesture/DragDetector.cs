// Stand-in for the touch-gesture package (DragDetector): a drag over the detector's area, from the press to the
// release, raises Gesture.DraggingEnd with how far it moved, when that is at least minDragDistance.
using UnityEngine;

public class DragDetector : MonoBehaviour
{
	/// <summary>How far a touch must move, in screen pixels, to count as a drag.</summary>
	public float minDragDistance = 5f;

	Vector2 moved;

	void OnPress(bool pressed)
	{
		if (pressed) moved = Vector2.zero;
		else if (moved.sqrMagnitude >= minDragDistance * minDragDistance) Gesture.DraggingEnd(new DragInfo(moved));
	}

	void OnDrag(Vector2 delta) { moved += delta; }
}
