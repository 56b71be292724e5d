/*
 * Serializable data pairing a price and item count with the UILabel fields meant to show them.
 */
using UnityEngine;

[System.Serializable]
public class ItemPurchase
{
	public float price;
	public int numItems;
	public UILabel priceLabel;
	public UILabel numItemsLabel;
}
