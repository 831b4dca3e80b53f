/// <summary>
/// Adds a layout preset and an auto-confirm delay in seconds, where 0 means none.
/// </summary>
public class EquipmentShopWindowObject : ConfirmWindowObject {
	public enum Layout {
		Default,
		CreateUserShop,
		UserShopBuy,
	}
	public Layout layout;
	public float duration;
}
