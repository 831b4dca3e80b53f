using UnityEngine;

/// <summary>
/// Confirm box that also shows an item sprite; its three message names are changed before
/// registration.
/// </summary>
public class CrystalShopConfirmWindowHandler : ConfirmWindowHandler {
	public UISprite itemSprite;
	
	protected override void OnAwake() {
		registerInitConfirmMessage = "MessageBox.InitCrystalShopConfirm";
		registerConfirmMessage = "Window.ConfirmCrystalShop";
		registerConfirmCancelMessage = "Window.ConfirmCancelCrystalShop";
		base.OnAwake();
	}
	
	protected override void init(ObjectMessage objMsg) {		
		base.init(objMsg);
		CrystalShopConfirmWindowObject dataObj = objMsg.obj as CrystalShopConfirmWindowObject;
		// The sprite name is taken directly from the item's skin code.
		itemSprite.spriteName = dataObj.itemSkinCode;
	}
}
