/*
 * Tracks which child the centering panel has snapped to. It notifies listeners only when that
 * child changes from the previous one.
 */
using System;
using UnityEngine;

[System.Serializable]
public class VELNELIXCenterOnChild : UICenterOnChild
{
	public delegate void ChangeCenter();

	public VELNELIXCenterOnChild.ChangeCenter ChangeCenterFunction;

	[HideInInspector]
	public GameObject currentCenteredObject;

	/// <summary>
	/// Records the initially centered object so that the first real drag does not count as a
	/// change.
	/// </summary>
	void Start ()
	{
		OnDragFinished();
	}

	protected override void OnDragFinished ()
	{
		base.OnDragFinished ();
		if(centeredObject == null){
			return;
		}
		// On first use the current object is set to the new one, so no change callback fires.
		if(currentCenteredObject == null){
			currentCenteredObject = centeredObject;
		}
		// A change runs ChangeCenterFunction and then sends "centerOnChildCallBack" with true to
		// the newly centered object. The message does not fail if that object has no receiver.
		if(currentCenteredObject.GetInstanceID() != centeredObject.GetInstanceID()){
			if(ChangeCenterFunction != null){
				ChangeCenterFunction();
			}
			centeredObject.SendMessage("centerOnChildCallBack", true, SendMessageOptions.DontRequireReceiver);
		}
		currentCenteredObject = centeredObject;
	}
}
