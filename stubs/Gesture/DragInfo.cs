// Stand-in for the touch-gesture package (DragInfo): what a drag did.
using UnityEngine;

public class DragInfo
{
	/// <summary>How far the drag moved, in screen pixels.</summary>
	public Vector2 delta;

	public DragInfo(Vector2 delta) { this.delta = delta; }
}
