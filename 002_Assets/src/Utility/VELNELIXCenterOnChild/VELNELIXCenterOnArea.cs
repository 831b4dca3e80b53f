/*
 * Extends the centering behaviour so that the child snapped to is chosen by distance from a corner
 * marker rather than from the panel centre. The drag direction picks the marker: a positive drag
 * start x means Right and uses leftTopCorner, otherwise rightBottomCorner is used.
 */
using UnityEngine;

[System.Serializable]
public class VELNELIXCenterOnArea : VELNELIXCenterOnChild {
	public enum MoveDir
	{
		None,
		Right,
		Left
	}
	public GameObject leftTopCorner;
	public GameObject rightBottomCorner;
	[HideInInspector]
	public MoveDir moveDir = MoveDir.None;

	/// <summary>
	/// Direction is computed only while it is None, so it is decided once per determination.
	/// </summary>
	protected void CalcMoveDir() {
		
		if (moveDir == MoveDir.None)
		{
			moveDir = MoveDir.Left;
			if (mDrag.dragStartOffset.x > 0f)
			{
				moveDir = MoveDir.Right;
			}
		}
	}

	protected override Transform DetermineClosestChild() {
		CalcMoveDir();
		Vector3 refPosition = leftTopCorner.transform.position;
		if (moveDir == MoveDir.Left)
		{
			refPosition = rightBottomCorner.transform.position;
		}
		// Resets the direction so the next drag computes it afresh.
		moveDir = MoveDir.None;
		float sqrDist = float.MaxValue;
		Transform trans = null;
		Transform t = transform;

		for (int i = 0, imax = t.childCount; i < imax; ++i) {
			Transform child = t.GetChild(i); 
			float sqrDistToCenter = (child.position - refPosition).sqrMagnitude;
			
			// The comparison is strict, so on a tie the earlier child wins. With no children the
			// method returns null.
			if (sqrDistToCenter < sqrDist) {
				sqrDist = sqrDistToCenter;
				trans = child;
			}
		}
		return trans;
	}
}
