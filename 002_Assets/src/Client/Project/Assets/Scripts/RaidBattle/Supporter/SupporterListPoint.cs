/*
 * Holds the camera and corner transforms that updatePoint copies into the viewport.
 */
using UnityEngine;

public class SupporterListPoint : MonoBehaviour
{
	public Transform topLeft;
	public Transform bottomRight;
	public Camera sourceCamera;
}
