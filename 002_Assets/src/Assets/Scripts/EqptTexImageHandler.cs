/*
 * Gives the same display as the SpriteRenderer handler, but on UITextures, showing each sprite
 * through its texture. setImage fills the background and element right away and starts the icon
 * download without waiting for it. setUnknownIcon instead shows a fixed placeholder from Resources
 * and clears the other two textures.
 */
using UnityEngine;
using System.Collections;

///<remarks>change from Sprite to UITexture</remarks>
public class EqptTexImageHandler : EqptImageLoader
{
    protected const string UNKNOWN_ICON_PATH = "img/unit/img_afterevo";
    public UITexture backgroundTexture;
    public UITexture iconTexture;
    public UITexture elementTexture;

    private void setBackground(CommTypes.EnumElemType elemType)
    {
        Sprite sprite = CommTools.getUnitBackgroundSprite(elemType);
        // With no sprite for the element, the previous background stays unchanged.
        if (sprite != null)
        {
            backgroundTexture.mainTexture = sprite.texture;
        }
    }

    private void setElementType(CommTypes.EnumElemType elemType)
    {
        Sprite sprite = CommTools.getUnitElemIconSprite(elemType);
        if (sprite != null)
        {
            elementTexture.mainTexture = sprite.texture;
        }
    }

    private IEnumerator setIcon(string imageName)
    {
        if (iconTexture != null)
        {
            yield return StartCoroutine(downloadImage(imageName));

            // Only the sprite is checked, not the bundle; when it is null the old icon texture
            // stays.
            if (sprite == null)
            {
                Debug.LogWarning("Sprite==null. imageName=" + imageName);
            }
            else
            {
                iconTexture.mainTexture = sprite.texture;
            }
        }
        yield break;
    }

    public IEnumerator setImage(string eqptCode)
    {
        DataEquipmentBase.EqptBase eqptData = CommData.eqptList.getDataByCode(eqptCode);
        if (eqptData != null)
        {
            // Not awaited, so setImage ends before the icon arrives.
            StartCoroutine(setIcon(eqptData.imageName));
            setBackground(eqptData.elemType);
            setElementType(eqptData.elemType);
        }
        else { Debug.LogWarning("NOT FOUND in eqptList. eqptCode=" + eqptCode); }

        yield break;
    }
    
    public void setUnknownIcon()
    {
        iconTexture.mainTexture = CommTools.loadSpriteFromResource(UNKNOWN_ICON_PATH).texture;
        backgroundTexture.mainTexture = null;
        elementTexture.mainTexture = null;
    }
}
