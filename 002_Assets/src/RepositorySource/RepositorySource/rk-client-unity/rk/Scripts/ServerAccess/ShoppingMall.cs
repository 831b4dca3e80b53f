/*
 * Starts a purchase by creating a GameObject named ShoppingMall and adding the Mall component
 * whose class name matches the shop type. Any previous one is destroyed first, so only the latest
 * is kept.
 */
using Mall;
using UnityEngine;

public static class ShoppingMall
{
    public static void Buy(ShopType type, bool ignoreCheckMessage = false)
    {
        Buy(type.ToString(), ignoreCheckMessage);
    }

    public static void Buy(string type, bool ignoreCheckMessage = false)
    {
        if (shopController != null)
        {
            Object.Destroy(shopController);
        }
        shopController = new GameObject("ShoppingMall");
        // The string must name an IShoppingBase component such as StaminaRecovery. The ignore flag
        // is set before that component's Start runs.
        Component component = shopController.AddComponent(type);
        (component as IShoppingBase).IgnoreCheckMessage(ignoreCheckMessage);
    }

    static GameObject shopController;
}
