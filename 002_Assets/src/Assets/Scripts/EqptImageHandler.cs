/*
 * Shows an equipment's icon, element-based background and element mark on SpriteRenderers, or an
 * empty frame instead. setImage looks the code up in the equipment list and fills the background
 * and element at once. It starts the icon download as a separate coroutine, so the icon appears
 * after the rest.
 */
using UnityEngine;
using System.Collections;

public class EqptImageHandler : EqptImageLoader
{
    public GameObject emptyIcon;
    public SpriteRenderer backgroundSpriteRenderer;
    public SpriteRenderer iconSpriteRenderer;
    public SpriteRenderer elementSpriteRenderer;
    
    private void setBackground(CommTypes.EnumElemType elemType)
    {
        SpriteRenderer renderer = backgroundSpriteRenderer;
        if (renderer != null)
            renderer.sprite = CommTools.getUnitBackgroundSprite(elemType);
    }

    private void setElementType(CommTypes.EnumElemType elemType)
    {
        SpriteRenderer renderer = elementSpriteRenderer;
        if (renderer != null)
            renderer.sprite = CommTools.getUnitElemIconSprite(elemType);
    }

    private IEnumerator setIcon(string imageName)
    {
        if (iconSpriteRenderer != null)
        {
            // Downloads the asset bundle and loads the sprite into the inherited bundle and sprite
            // fields checked below.
            yield return StartCoroutine(downloadImage(imageName));
            if (bundle == null) { yield break; }

            if (sprite == null) { Debug.LogWarning("Sprite==null. imageName=" + imageName); yield break; }

            iconSpriteRenderer.sprite = sprite;
        }
    }

    public void setEmptyImage()
    {
        Sprite spt = Resources.Load ("img/unit/frame_icon_0", typeof(Sprite)) as Sprite;
        backgroundSpriteRenderer.sprite = spt;
        iconSpriteRenderer.sprite = null;
        elementSpriteRenderer.sprite = null;

        if(emptyIcon != null)
        {
            emptyIcon.SetActive(true);
        }
    }

    public void SetImage(string code)
    {
        // Started by name, so StopCoroutine("setImage") can stop it, and renaming setImage breaks
        // this call.
        StartCoroutine("setImage", code);
    }

    public IEnumerator setImage(string eqptCode)
    {
        DataEquipmentBase.EqptBase eqptData = CommData.eqptList.getDataByCode(eqptCode);
        if (eqptData != null)
        {
            
            // Not awaited: setImage finishes before the icon arrives.
            StartCoroutine(setIcon(eqptData.imageName));
            setBackground(eqptData.elemType);
            setElementType(eqptData.elemType);

            if (emptyIcon != null)
            {
                emptyIcon.SetActive(false);
            }
        }
        else { Debug.LogWarning("NOT FOUND in eqptList. eqptCode=" + eqptCode); }

        yield break;
    }
}
