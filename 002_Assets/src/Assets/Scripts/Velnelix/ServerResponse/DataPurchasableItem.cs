/// <summary>
/// Wraps one purchasable item, whose only field is a state string.
/// </summary>
public class DataPurchasableItem
{
    public Item item;

    public class Item
    {
        public string state;
    }
}
