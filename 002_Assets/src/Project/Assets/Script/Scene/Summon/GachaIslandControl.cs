/*
 * Names each crystal sprite after the unit at the same index, e.g. maxRarity 4 gives "crystal04";
 * units past the last sprite are skipped.
 */
using UnityEngine;

public class GachaIslandControl : MessageBehaviour
{
    public UISprite[] cySprites;

    protected override void OnAwake()
    {
        base.OnAwake();
    }

    public void SetRarity(DataUnitList.DataUnitItem [] units_)
    {
        for (int i = 0; i < units_.Length; i++)
        {
            if (i >= cySprites.Length)
                break;

            cySprites[i].spriteName = "crystal0" + units_[i].maxRarity;
        }
    }
}
