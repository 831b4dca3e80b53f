using System.Collections.Generic;
using UnityEngine;
using Velnelix.ServerAccess;

/// <summary>
/// The equipment and shop levels: building the player's shop, the shop page with its rebuild, equipping units,
/// the warehouse, the crystal shop. Content levels: their objects under "/Content", shown in the common UI.
/// </summary>
public static partial class Scenes
{
	/// <summary>sc_create_usershop: the elements and the two shop types to pick, the submit, and the confirmation.</summary>
	public static CreateUserShopController CreateUserShop()
	{
		GameObject content = Content();
		content.AddComponent<MemberCreateShop>();
		CreateUserShopController create = content.AddComponent<CreateUserShopController>();
		GameObject elements = Make("Elements", content);
		foreach (Constants.ElementType element in new[] { Constants.ElementType.Flame, Constants.ElementType.Water, Constants.ElementType.Wind, Constants.ElementType.Earth, Constants.ElementType.Rainbow })
		{
			GameObject button = MakeButton("Btn" + element, elements);
			button.AddComponent<ElementButtonHandler>().elementType = (int)element;
			Make("Icon", button).AddComponent<UITexture>();
			create.elementTypeButtons.Add(button);
		}
		GameObject types = Make("ShopTypes", content);
		foreach (string type in new[] { "BtnWeapon", "BtnArmor" })
		{
			GameObject button = MakeButton(type, types);
			Make("Background", button).AddComponent<UISprite>();
			create.shopTypeButtons.Add(button);
		}
		create.submitButton = MakeButton("BtnSubmit", content).GetComponent<UIButton>();
		create.submitButton.onClick.Add(new EventDelegate(create, "OnSubmit"));
		create.modalWindowController = Make("ModalWindow", content).AddComponent<ModalWindowController>();
		create.confirmWindow = Make("ConfirmWindow", content);
		create.confirmWindow.SetActive(false);
		create.shopType = Make("Label ShopType", create.confirmWindow).AddComponent<UILabel>();
		MakeMessageButton("BtnOK", "ModalWindow.DismissCurrentWindow", create.confirmWindow).GetComponent<UIButton>().onClick.Add(new EventDelegate(create, "SendCreateShopRequest"));
		MakeMessageButton("BtnCancel", "ModalWindow.DismissCurrentWindow", create.confirmWindow);
		content.SetActive(true);
		return create;
	}
}
