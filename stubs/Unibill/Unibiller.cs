// Stand-in for the Unibill billing SDK: answers unpaid; only a test's MarkNextPurchasePaidForTest makes a purchase succeed.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>The biller: no store is reached; receipts of paid purchases are kept in PlayerPrefs.</summary>
public static class Unibiller
{
	const string ReceiptsKey = "Unibill.Receipts.";

	static bool initialised;
	static readonly Dictionary<string, string> paidNext = new Dictionary<string, string>();

	public static event Action<UnibillState> onBillerReady;

	public static event Action<PurchasableItem> onPurchaseComplete;

#pragma warning disable 67 // the store here never cancels a purchase
	public static event Action<PurchasableItem> onPurchaseCancelled;
#pragma warning restore 67

	public static event Action<PurchasableItem> onPurchaseFailed;

	/// <summary>Starts the biller; it is ready at once.</summary>
	public static void Initialise()
	{
		initialised = true;
		if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
	}

	/// <summary>Buys the item: it completes only when a test marked it paid; otherwise it fails, unpaid.</summary>
	public static void initiatePurchase(PurchasableItem item)
	{
		if (item == null) return;
		string receipt;
		if (!initialised)
		{
			Debug.LogError("Unibiller: initiatePurchase before Initialise");
		}
		else if (item.Id != null && paidNext.TryGetValue(item.Id, out receipt))
		{
			paidNext.Remove(item.Id);
			List<string> receipts = new List<string>(GetAllPurchaseReceipts(item));
			receipts.Add(receipt);
			PlayerPrefs.SetString(ReceiptsKey + item.Id, JsonConvert.SerializeObject(receipts));
			if (onPurchaseComplete != null) onPurchaseComplete(item);
			return;
		}
		if (onPurchaseFailed != null) onPurchaseFailed(item);
	}

	/// <summary>The store's inventory: the items of the "unibillInventory.json" resource, a JSON list of {Id, name, localizedPriceString}.</summary>
	public static PurchasableItem[] AllPurchasableItems
	{
		get
		{
			TextAsset inventory = Resources.Load("unibillInventory.json", typeof(TextAsset)) as TextAsset;
			return inventory == null ? new PurchasableItem[0] : JsonConvert.DeserializeObject<PurchasableItem[]>(inventory.text);
		}
	}

	/// <summary>A test's own call: the next purchase of the item is paid, with this receipt.</summary>
	public static void MarkNextPurchasePaidForTest(string itemId, string receipt) { paidNext[itemId] = receipt; }

	/// <summary>How many times the item was bought.</summary>
	public static int GetPurchaseCount(PurchasableItem item) { return GetAllPurchaseReceipts(item).Length; }

	/// <summary>The receipts of every purchase of the item, oldest first.</summary>
	public static string[] GetAllPurchaseReceipts(PurchasableItem item)
	{
		string json = item == null ? null : PlayerPrefs.GetString(ReceiptsKey + item.Id, null);
		return string.IsNullOrEmpty(json) ? new string[0] : JsonConvert.DeserializeObject<string[]>(json);
	}
}
