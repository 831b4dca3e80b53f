using UnityEngine;

/// <summary>
/// Carries the sprite name of the item to show.
/// </summary>
public class CrystalShopConfirmWindowObject : ConfirmWindowObject {
	public string itemSkinCode;
}
