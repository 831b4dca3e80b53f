// Stand-in for the touch-gesture package (DragDetector): the detector's setting that the game reads; no touches reach it here.
using UnityEngine;

public class DragDetector : MonoBehaviour
{
	/// <summary>How far a touch must move, in screen pixels, to count as a drag.</summary>
	public float minDragDistance = 5f;
}
