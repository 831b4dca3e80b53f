/*
 * After the base icon setup, loads a frame sprite and a background sprite from Resources and shows
 * their textures on the two UITextures.
 */
using UnityEngine;

public class MQTextureUnitIconSet : TextureUnitIconSet
{
    public UITexture textureFG;
    public UITexture textureBG;

    public override void setUnit(DataUnitBase unit, bool isActive, bool isLevelDisp = true)
	{
		base.setUnit(unit, isActive, isLevelDisp);

        // Both paths end in the unit's element_type, so each element type has its own frame and
        // background sprite.
        string fpath = "img/unit/frame_icon_" + unit.element_type;
        textureFG.mainTexture = (Resources.Load(fpath, typeof(Sprite)) as Sprite).texture;

        fpath = "img/unit/frame_background_icon_" + unit.element_type;
        textureBG.mainTexture = (Resources.Load(fpath, typeof(Sprite)) as Sprite).texture;
    }
}
