// Stand-in for the Unibill billing SDK (PurchasableItem): an item of the store's inventory.
using System.Collections.Generic;
using Unibill.Impl;

public class PurchasableItem
{
	/// <summary>The item's id in the inventory.</summary>
	public string Id { get; set; }

	public string name { get; set; }

	/// <summary>The price as the store shows it, with its currency.</summary>
	public string localizedPriceString { get; set; }

	/// <summary>The item's id in each store.</summary>
	public Dictionary<BillingPlatform, string> LocalIds { get; } = new Dictionary<BillingPlatform, string>();

	public override string ToString() { return Id; }
}
