using UnityEngine;

/// <summary>
/// Carries the confirm callback and optional button caption into ConfirmWindowHandler.init.
/// </summary>
public class ConfirmWindowObject : WindowObject {
	public ButtonClickEvent clickedConfirm;
	public string buttonConfirmText;
}
