/*
 * Switches a summon button's currency icon between a diamond sprite and an FP sprite by changing
 * alpha. Diamond names and shows the diamond sprite and hides FP; Coin does the reverse. Any other
 * type leaves both sprites as they are, and missing sprites are skipped.
 */
using UnityEngine;

public class BtnSummonMoneyIconHandler : MonoBehaviour
{
    public UISprite spriteDiamond;
    public UISprite spriteFP;

    public BtnSummonMoneyIconHandler() :
        base()
    {
    }

    public void SetMoneyIcon( Constants.MoneyType moneyType, string spriteName )
    {
        switch (moneyType)
        {
            case Constants.MoneyType.Diamond:
                if (spriteDiamond != null)
                {
                    spriteDiamond.spriteName = spriteName;
                    SetSpriteAlpha(spriteDiamond, 1);
                }
                if (spriteFP != null)
                {
                    SetSpriteAlpha(spriteFP, 0);
                }
                break;
            case Constants.MoneyType.Coin:
                if (spriteDiamond != null)
                {
                    SetSpriteAlpha(spriteDiamond, 0);
                }
                if (spriteFP != null)
                {
                    spriteFP.spriteName = spriteName;
                    SetSpriteAlpha(spriteFP, 1);
                }
                break;
            default:
                break;
        }
    }

    protected void SetSpriteAlpha(UISprite uiSprite, float alpha)
    {
        if (uiSprite != null)
        {
            // Color is a struct, so it is copied, changed, and assigned back; setting
            // uiSprite.color.a directly would not compile.
            Color color = uiSprite.color;
            color.a = alpha;
            uiSprite.color = color;
        }
    }
}
