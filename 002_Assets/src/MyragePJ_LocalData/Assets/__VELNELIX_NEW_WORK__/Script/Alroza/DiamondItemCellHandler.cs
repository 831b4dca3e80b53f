/*
 * Looks up a fixed display price by the Language PlayerPref and the item's name, and writes the
 * price and name to the cell's labels.
 */
using UnityEngine;
using System.Collections.Generic;
using Velnelix.ServerAccess;

/// <summary>
/// 魔法石にセットされる情報を処理する
/// </summary>
public class DiamondItemCellHandler : MessageBehaviour {
	/// <summary>個数ラベル</summary>
	public UILabel CountLabel;
	/// <summary>金額ラベル</summary>
	public UILabel moneyLabel;
	/// <summary>購入ボタン</summary>
	public UIButton buyButton;


	/// <summary>
	/// The outer key is the Language PlayerPref value, the inner key is the item name (the stone
	/// count) and the value is the displayed price; English with 6 gives 4.99.
	/// </summary>
	private Dictionary<string, Dictionary<string, string>> currency = new Dictionary<string, Dictionary<string, string>>{
		{ "Japanese", new Dictionary<string, string>{ { "1", "100" }, {"6", "500"}, {"12", "900"}, {"30", "2000"}, {"60", "3800"}, {"85", "5000"}, {"100", "5800"}}},
		{ "Chinese", new Dictionary<string, string>{ { "1", "30" }, {"6", "150"}, {"12", "270"}, {"30", "590"}, {"60", "1140"}, {"85", "1490"}, {"100", "1790"}}},
		{ "English", new Dictionary<string, string>{ { "1", "0.99" }, {"6", "4.99"}, {"12", "8.99"}, {"30", "19.99"}, {"60", "37.99"}, {"85", "49.99"}, {"100", "59.99"}}},
	};

	/// <summary>
	/// データセット
	/// </summary>
	public void SetData(PurchasableItem purchaseItem) {
		var localize = PlayerPrefs.GetString("Language");
		// An unknown language or item name returns before any label is written, so both labels
		// keep their previous text.
		if (!currency.ContainsKey(localize)) {
			return;
		}
		if (!currency[localize].ContainsKey(purchaseItem.name)) {
			return;
		}
		var price = currency[localize][purchaseItem.name];
		moneyLabel.text = price;
		CountLabel.text = purchaseItem.name;
	}
}
