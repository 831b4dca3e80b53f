/*
 * Draws a unit icon with element frame sprites and an optional level display for the DataUnitBase
 * passed to setUnit. It hides the icon and both frames when there is no unit or no usable skin
 * code.
 */
using UnityEngine;

public class TextureUnitIconSet : MessageBehaviour
{
	public	VELNELIXUnitLoadToTexture     	icon;
	public 	UISprite				    SpriteElementFG;
    public 	UISprite				    SpriteElementBG;
	public	LevelDisplay				level;
	public bool isSettinged;
	private DataUnitBase    myunit = null;

	void Start ()
	{
        if(myunit==null)
        {
            icon.self.enabled       = false;
			SpriteElementFG.enabled        = false;
			SpriteElementBG.enabled        = false;
        }
	}

	void Update ()
	{
	}

	public virtual void setUnit(DataUnitBase unit, bool isActive, bool isLevelDisp = true) {
		myunit	= unit;
        // isSettinged makes drawing one-shot: later calls only store the unit until something
        // clears the public flag.
        if(icon==null || isSettinged)
        {
            return;
        }
        if(myunit==null)
        {
			icon.self.enabled		= false;
			SpriteElementFG.enabled	= false;
			SpriteElementBG.enabled	= false;
            return;
        }
        if (string.IsNullOrEmpty(unit.skin_code) || unit.skin_code == "0")
        {
			icon.self.enabled		= false;
			SpriteElementFG.enabled	= false;
			SpriteElementBG.enabled	= false;
            return;
        }

        isSettinged = true;
        icon.self.enabled       = true;
		SpriteElementFG.enabled        = true;
		SpriteElementBG.enabled        = true;
		// Sprite names follow element_type, e.g. 2 selects frame_icon_2 and
		// frame_background_icon_2.
		SpriteElementFG.spriteName	= string.Format("frame_icon_{0}", unit.element_type);
		SpriteElementBG.spriteName	= string.Format("frame_background_icon_{0}", unit.element_type);
		icon.setSkinCode(unit.skin_code,unit.size,isActive);
		// A false isLevelDisp only skips showing the level; it does not hide a level already
		// shown.
		if(isLevelDisp){
			level.gameObject.SetActive(true);
			level.setUnit(unit);
		}
	}
}
