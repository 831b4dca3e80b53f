/*
 * Maps money types to localized label keys and writes the localized text onto this object's
 * UILabel.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UILabel))]
public class MoneyTypeLabelHandler : MonoBehaviour {
	private static Dictionary <Constants.MoneyType, string > moneyLabel = new Dictionary<Constants.MoneyType, string>()
	{
		{Constants.MoneyType.Coin, "money_type_coin"},
		{Constants.MoneyType.Diamond, "money_type_crystal"}
	};

	private UILabel uiLabel;
	
	void Awake()
	{
		uiLabel = this.GetComponent<UILabel>();
	}

	/// <summary>
	/// Unsupported types log a warning and return an empty string, so the label is cleared rather
	/// than left stale.
	/// </summary>
	public static string GetMoneyLabel(Constants.MoneyType moneyType)
	{
		if (!moneyLabel.ContainsKey(moneyType))
		{
			Debug.LogWarning("Money Type :" + moneyType.ToString() + " is not supported for money label.");
			return string.Empty;
		}

		return Localization.instance.Get(moneyLabel[moneyType]);
	}

	public void setMoneyLabel(Constants.MoneyType moneyType)
	{		
		uiLabel.text = GetMoneyLabel(moneyType);
	}
}
