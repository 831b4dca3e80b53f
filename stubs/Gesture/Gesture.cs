// Stand-in for the touch-gesture package (Gesture): the events that the package's detectors raise for the game.
public static class Gesture
{
	public delegate void DraggingEndHandler(DragInfo dragInfo);

	/// <summary>Raised when a drag ends.</summary>
	public static event DraggingEndHandler onDraggingEndE;

	/// <summary>Called by the drag detector when a drag ends: tells every listener.</summary>
	public static void DraggingEnd(DragInfo dragInfo)
	{
		if (onDraggingEndE != null) onDraggingEndE(dragInfo);
	}
}
