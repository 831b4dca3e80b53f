/*
 * After the base start, hides the top common UI and asks the common UI to scroll the drag camera
 * to the top.
 */
using UnityEngine;

public class UnitListSceneController : UnitController
{
	protected override void Start()
	{
		base.Start();
		
		Messenger.SendToListeners(new Message("Scene.TopCommonUIActive", "false"));
		Messenger.SendToListeners(new Message("CommonUI.DragCameraScrollToTop"));
	}
}
