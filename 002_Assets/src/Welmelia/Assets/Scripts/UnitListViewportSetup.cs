/*
 * Binds the unit list viewport to scene markers on request. It stays disabled until a
 * UnitList.SetupViewport message arrives. It then points the viewport at the objects tagged
 * ViewportTopLeft and ViewportBottomRight and uses the main camera as source. The components stay
 * disabled and the list stays hidden unless both markers and a main camera exist.
 */
using UnityEngine;

public class UnitListViewportSetup : MessageBehaviour
{
	public UIViewport uiViewport;
	public NEDUIDraggableCamera draggableCamera;
	public UICamera uiCamera;
	public Camera viewCamera;

	protected override void OnAwake()
	{
		Messenger.RegisterListener(new Listener("UnitList.SetupViewport", gameObject, "SetUpViewPort"));
		EnableRelatedComponents(false);
	}
	
	private void SetUpViewPort(Message m)
	{
		GameObject viewportTopLeftGameObject = GameObject.FindWithTag("ViewportTopLeft");
		GameObject viewportBottomRightGameObject = GameObject.FindWithTag("ViewportBottomRight");
		Camera viewCamera = Camera.main;

		draggableCamera.DisableSpring();

		if (viewportTopLeftGameObject == null || viewportBottomRightGameObject == null || viewCamera == null)
		{
			EnableRelatedComponents(false);
			return;
		}

		uiViewport.topLeft = viewportTopLeftGameObject.transform;
		uiViewport.bottomRight = viewportBottomRightGameObject.transform;
		uiViewport.sourceCamera = viewCamera;

		EnableRelatedComponents(true);
		
		// Sent only after a successful setup, so a count refresh is requested only once the
		// viewport is bound.
		Messenger.SendToListeners(new Message("UnitList.RefreshUnitCount"));
	}

	/// <summary>
	/// Toggles the inspector-assigned viewCamera field, not the main camera that was used as the
	/// viewport source above.
	/// </summary>
	private void EnableRelatedComponents(bool enable)
	{
		uiCamera.enabled = enable;
		uiViewport.enabled = enable;
		draggableCamera.enabled = enable;
		viewCamera.enabled = enable;
		UnitListManager.DisplayUnitList(enable);
	}
}
