/*
 * Plays the power-up result animation in response to messages. The "UnitPowerUp.InitPowerUpAnim"
 * message stores the base and material unit ids. The later "PowerUpAnim.Init" message uses them to
 * choose the starting animation group and set the unit icons, then picks the localized success
 * sprite. Skip broadcasts a jump to a fixed group number.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerUpResultModelController : AnimPanelController
{
    public UISprite spriteSuccess;
    public UISprite spriteSuccessLight;

    /// <summary>
    /// Group number broadcast when the player skips; it can be changed in the inspector.
    /// </summary>
    public int skipStartGroupNo = 106;

    protected string baseId;
    protected List<string> listId;

    protected override void AddListeners()
    {
        base.AddListeners();
        msgRegHelper.register(new Listener("PowerUpAnim.Reset", gameObject, hdrReset));
        msgRegHelper.register(new Listener("PowerUpAnim.Init", gameObject, hdrInit));
        msgRegHelper.register(new Listener("PowerUpAnim.Play", gameObject, hdrPlay));
        msgRegHelper.register(new Listener("UnitPowerUp.InitPowerUpAnim", gameObject, hdrInitPowerUpAnim));
        msgRegHelper.register(new Listener("PowerUpAnim.OnClickSkip", gameObject, hdrOnClickSkip));
    }

    protected override void hdrReset(Message msg)
    {
        base.hdrReset(msg);
    }

    protected void hdrInitPowerUpAnim(Message msg)
    {
        ObjectMessage pObjMsg = (ObjectMessage)msg;
        DataPowerUpAnimInit pData = (DataPowerUpAnimInit)pObjMsg.obj;
        baseId = pData.baseUnitId;
        listId = pData.materialUnitIds;
    }

    protected override void hdrInit(Message msg)
    {
        // The start group grows with the material count, so three materials start at
        // groupNoMaterialBase + 3. listId is set only by hdrInitPowerUpAnim, so that message must
        // arrive first or this line throws on null.
        animGroupHandler.initGroupNo = groupNoMaterialBase + listId.Count;
        animGroupHandler.PlayInit();

        DataSetUnitIcon pData = new DataSetUnitIcon();
        pData.baseId = baseId;
        pData.listMaterialId = listId;
        SetUnitIcon(pData);

        SetSpriteSuccess();
    }

    protected void hdrOnClickSkip(Message msg)
    {
        MessageManager.Instance.SendToListeners(
            new Message("PowerUpAnim.PlayGroupNo", skipStartGroupNo.ToString()),
            null);
    }

    protected virtual void SetSpriteSuccess()
    {
        if (spriteSuccess != null && spriteSuccessLight != null)
        {
            string strName = "powerup_text";
            string strAfterName = strName;
            string language = PlayerPrefs.GetString("Language");
            // Only the "English" preference adds the "EN_" prefix; any other or missing value
            // keeps "powerup_text". The glow sprite appends "_light" to whichever name was chosen.
            switch (language)
            {
                case "English":
                    strAfterName = "EN_" + strName;
                    break;
            }
            spriteSuccess.spriteName = strAfterName;
            spriteSuccess.MakePixelPerfect();
            spriteSuccessLight.spriteName = strAfterName + "_light";
            spriteSuccessLight.MakePixelPerfect();
        }
    }
}
