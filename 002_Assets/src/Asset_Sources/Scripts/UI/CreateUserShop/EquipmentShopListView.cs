using UnityEngine;

namespace EquipmentShop
{
public class EquipmentShopListView : MonoBehaviour
{
    // Transform for anchor the list object.
    public Transform listRoot;

    // List gird component for displaying equipment list
    public UIGrid listGrid { get; set;}

    // Scroll view for equipment list
    public UIDraggableCamera viewportCamera;

    // Equipment Shop List prefab.
    public GameObject equipmentShopCellPrefab;
    
    private void Awake()
    {
        // listRoot must carry a UIGrid, otherwise listGrid stays null.
        listGrid = listRoot.GetComponent<UIGrid>();
    }
}
}
