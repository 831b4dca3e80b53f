/*
 * Shows the stone texture for the unit chosen in the unit list. On "UnitList.Selected" it picks
 * from stoneTexture by the unit's rarity.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class SummonStoneTextureLoader : MessageBehaviour
{
    private UITexture uiTexture;
    public Texture2D[] stoneTexture;

    protected override void OnAwake()
    {
        Messenger.RegisterListener(new Listener("UnitList.Selected", gameObject, "setStonImage"));
        uiTexture = GetComponent<UITexture>();
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("UnitList.Selected", gameObject);
    }

    private void setStonImage(ObjectMessage objMsg)
    {
        DataUnitBase dataUnit = (DataUnitBase)objMsg.obj;
        // Rarity is 1-based: rarity 3 uses stoneTexture[2]. A rarity below 1 or above the array
        // length throws.
        uiTexture.mainTexture = stoneTexture[dataUnit.rarity - 1];
    }
}
