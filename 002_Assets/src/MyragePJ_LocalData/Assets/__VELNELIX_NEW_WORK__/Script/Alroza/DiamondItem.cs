/*
 * Store item subclass that adds only a public parameterless constructor.
 */
using UnityEngine;
using Velnelix.ServerAccess;

public class DiamondItem : PurchasableItem {
	public DiamondItem() {
	}
}
