/*
 * Unit button that shows the unit's element icon and, when clicked, broadcasts UnitList.Clicked
 * with the unit data. SetUnitData must be called first; until then clicks send nothing.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class BtnTopUnitHandler : MessageBehaviour
{
    public UITexture elementTexture;

    private DataUnitBase unitData;


    private void OnClick()
    {
        Debug.Log("BtnTopUnitHandler Click!");

        if (unitData != null)
        {
            Debug.Log("BtnTopUnitHandler Click! Send");
            // Prefers the current entry in CommData.UnitList under the same member_unit_id, so
            // listeners get the latest cached data; otherwise the stored object is sent.
            if (CommData.UnitList.unitItems.ContainsKey(unitData.member_unit_id))
            {
                unitData = CommData.UnitList.unitItems[unitData.member_unit_id];
            }
            Messenger.SendToListeners(
                new ObjectMessage("UnitList.Clicked", unitData)
            );
        }
    }

    public void SetUnitData(DataUnitBase Data)
    {
        unitData = Data;
        setElementType(unitData.element_type);
    }

    private void setElementType(int elementType)
    {
        string elementPath = Constants.ResourcePath.ElementType + "ico_element_" + elementType;
        Sprite element = Resources.Load(elementPath, typeof(Sprite)) as Sprite;
        // A missing sprite only logs a warning and leaves the texture unchanged.
        if (element == null)
        {
            Debug.LogWarning("missing resources: " + elementPath);
            return;
        }

        elementTexture.mainTexture = element.texture;
        elementTexture.enabled = true;
        elementTexture.MakePixelPerfect();
    }
}
