/*
 * Moves this object by the same local offset its target has moved since Start, so the two keep
 * their relative placement.
 */
using UnityEngine;

public class FollowViewPortCamera : MonoBehaviour
{

	private Vector3 oldPosition;
	private Vector3 oldlocalPosition;
	private Vector3 targetOldPosition;

	public Transform target;

	public void Start ()
	{
		this.oldPosition = this.transform.localPosition;
		this.oldlocalPosition = this.transform.localPosition;
		this.targetOldPosition = target.localPosition;
    }

    /// <summary>
    /// LateUpdate runs after every Update, so the target's moves in this frame are already applied.
    /// </summary>
    void LateUpdate ()
    {
        Vector3 movement = ( target.localPosition - targetOldPosition );
        this.transform.localPosition = this.oldlocalPosition + movement;
    }
}
