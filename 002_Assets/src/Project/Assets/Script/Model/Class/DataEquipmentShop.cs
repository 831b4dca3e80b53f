/// <summary>
/// default(DataEquipmentShop) holds 0 in both fields, not the constructor defaults -1 and None.
/// </summary>
public struct DataEquipmentShop
{
	public int elementType;
	public Constants.ShopType shopType;
	
	/// <summary>
	/// Initializes a new instance of the DataEquipmentShop struct.
	/// </summary>
	public DataEquipmentShop (int elementType = -1, Constants.ShopType shopType = Constants.ShopType.None)
	{
		this.elementType = elementType;
		this.shopType = shopType;
	}
}
