/*
 * Drives colour, alpha, shake and flash effects on this object's UISprite, in the same
 * request-then-Update pattern as the label class: execEffect records the request, and the next
 * Update starts it or, if one is running, only stops that one and drops the request. Flash and
 * Flash_Red use the base effectFlash, which fades the sprite in and then out.
 */
using UnityEngine;

/// <summary>
/// UISpriteを操作するスクリプトです
/// </summary>
/// 

[RequireComponent(typeof(UISprite))]
[AddComponentMenu("VELNELIX/UI/SpriteWithEffect")]
public class VELNELIXSpriteWithEffect : VELNELIXBaseWithEffect
{
    public UISprite self;

    void Start()
    {
        // Cached in Start; Unity runs Start before this object's first Update, so self is set
        // before runningEffect uses it.
        self = gameObject.GetComponent<UISprite>();
        currentColor = self.color;
        currentPos = self.transform.localPosition;
    }


    void Update()
    {
        if (!runEffect)
        {
            return;
        }

        runEffect = false;
        if (isEffecting)
        {
            isEffectStop = true;
            return;
        }

        runningEffect();
    }

    /// <summary>
    /// Effectを実行します
    /// </summary>
    /// <param name="ef">Effectで行いたいエフェクトをつけてください</param>
    /// <param name="time">エフェクトの実行時間です。</param>
    public void execEffect(Effect ef, float time = 1)
    {
        effectTime = time;
        effectMode = ef;
        runEffect = true;
    }

    /// <summary>
    /// やる気のないエフェクト
    /// nowEffectがnoneだったら、effectModeに記録されたエフェクトを実行します
    /// </summary>
    private void runningEffect()
    {
        isEffectStop = false;
        isEffecting = true;
        Color32 nowColor = self.color;
        Vector3 nowPos = self.transform.localPosition;

        switch (effectMode)
        {
            case Effect.Show:
                self.alpha = 1;
                nowColor = self.color;
                isEffecting = false;
                break;
            case Effect.Hide:
                self.alpha = 0;
                nowColor = self.color;
                isEffecting = false;
                break;
            case Effect.FadeIn:
                self.alpha = 0;
                nowColor.a = 255;
                StartCoroutine(effectColorChange(self, self.color, nowColor, effectTime));
                break;
            case Effect.FadeOut:
                self.alpha = 1;
                nowColor.a = 0;
                StartCoroutine(effectColorChange(self, self.color, nowColor, effectTime));
                break;
            case Effect.BlackIn:
                self.color = colorBlack;
                nowColor = colorNormal;
                StartCoroutine(effectColorChange(self, self.color, nowColor, effectTime));
                break;
            case Effect.BlackOut:
                self.color = colorNormal;
                nowColor = colorBlack;
                StartCoroutine(effectColorChange(self, self.color, nowColor, effectTime));
                break;
            case Effect.Shake:
                self.alpha = 1;
                nowColor.a = 255;
                currentPos = nowPos;
                StartCoroutine(effctShake(self.gameObject));
                break;
            case Effect.Flash:
                // Zero alpha makes effectFlash promote the alpha to 255, so Flash fades white from
                // transparent to opaque and back.
                self.color = new Color32(255, 255, 255, 0);
                StartCoroutine(effectFlash(self, false));
                break;
            case Effect.Flash_Red:
                // Uses the fixed colour chosen inside effectFlash, whatever the sprite's colour
                // is.
                StartCoroutine(effectFlash(self, true));
                break;
            default:
                isEffecting = false;
                break;
        }
        // For the flash cases this overwrites the value effectFlash stored when it began, so a
        // stop restores the colour from before the request.
        currentColor = nowColor;
        currentPos = nowPos;
    }


}
