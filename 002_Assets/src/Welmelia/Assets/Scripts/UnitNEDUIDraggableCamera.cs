/*
 * Adds no behavior of its own, giving a separate type with the base draggable camera's behavior.
 */
using UnityEngine;

public class UnitNEDUIDraggableCamera : NEDUIDraggableCamera
{
	public UnitNEDUIDraggableCamera()
	{}
}
