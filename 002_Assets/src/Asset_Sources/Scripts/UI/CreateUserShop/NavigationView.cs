using UnityEngine;

namespace EquipmentShop
{
public class NavigationView : MonoBehaviour
{
    // Button turn back to last page.
    public GameObject btn_modoru;

    // Button rebuild the shop.
    public GameObject btn_RebuildShop;

    // Label to display the description of the page that user is choosing.
    public UILabel label_Title;

    private void Awake()
    {
        // btn_modoru must be assigned in the inspector, because the click handler is attached
        // during Awake.
        UIEventListener.Get(btn_modoru).onClick = OnModoruClick;
    }

    private void OnModoruClick(GameObject go)
    {
        MessageManager.Instance.SendToListeners(new Message("CreateUserShop.BacktoLast", string.Empty), null);
    }
}
}
