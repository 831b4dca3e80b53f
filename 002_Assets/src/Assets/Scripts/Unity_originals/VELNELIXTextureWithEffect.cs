/*
 * Plays color, alpha and position effects on the UITexture of this GameObject. execEffect only
 * records the effect and sets runEffect; the next Update then starts runningEffect, or sets
 * isEffectStop if one is already running. syncExecEffect instead starts runningEffect directly and
 * waits for it. runningEffect sets a start state for each Effect value, runs a base-class helper
 * coroutine for the transition, then saves the end color and position in currentColor and
 * currentPos.
 */
using UnityEngine;
using System.Collections;

// TextureWithEffect
[RequireComponent(typeof(UITexture))]
[AddComponentMenu("VELNELIX/UI/TextureWithEffect")]
public class VELNELIXTextureWithEffect : VELNELIXBaseWithEffect
{
    //=========================================================================
    #region public members(pulic)

    public UITexture self;

	#endregion

    //=========================================================================
    #region Unity methods(private)

    // Use this for initialization
    void Awake()
    {
        // The texture and its starting color and position are cached here, so effects need Awake
        // to have run; RequireComponent makes sure a UITexture exists.
        self = this.gameObject.GetComponent<UITexture>();
        currentColor = self.color;
        currentPos = self.transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (runEffect == false){
            return;
        }
        // Clearing the flag first means one execEffect request is used in only one frame.
        runEffect = false;

        if (isEffecting == true) {
            // A request that arrives during an effect starts no second coroutine; it only sets
            // isEffectStop.
            isEffectStop = true;
        } else {
            StartCoroutine(runningEffect());
        }
    }

    #endregion

    //=========================================================================
    #region public methods(pulic)

    public IEnumerator syncExecEffect(Effect ef, float time = 1.0f)
    {
        // Returns at once, without running, while an execEffect request still waits for Update.
        if (runEffect == true){
            yield break;
        }

        effectTime = time;
        effectMode = ef;
        // エフェクト処理実行・完了待ち
        yield return StartCoroutine(runningEffect());
    }

    public void execEffect(Effect ef, float time = 0.1f)
    {
        // The default here is 0.1 s, against 1.0 s for syncExecEffect.
        effectTime = time;
        effectMode = ef;

        runEffect = true;
    }

    private IEnumerator runningEffect()
    {
        isEffecting = true;
        isEffectStop = false;

        // Both end values start as the current ones, so cases that don't change them leave
        // currentColor and currentPos as they were.
        Color32 endColor = self.color;
        Vector3 endPos = self.transform.localPosition;
        switch (effectMode) {
        case Effect.Show : {
                self.alpha = 1.0f;
                endColor = self.color;
                // Show and Hide set alpha at once and clear isEffecting here, since no coroutine
                // runs for them.
                isEffecting = false;
                break;
            }
        case Effect.Hide : {
                self.alpha = 0.0f;
                endColor = self.color;
                isEffecting = false;
                break;
            }
        case Effect.FadeIn : {
                // fadein form none or hide
                self.alpha = 0.0f;
                // Alpha is set to 0 first, and endColor keeps the old RGB with alpha 255, so the
                // fade runs from transparent to opaque over effectTime.
                endColor.a = 255;
                yield return StartCoroutine(effectColorChange(self, self.color, endColor, effectTime));
                break;
            }
        case Effect.FadeOut : {
                // fadeout form none or hide
                self.alpha = 1.0f;
                endColor.a = 0;
                yield return StartCoroutine(effectColorChange(self, self.color, endColor, effectTime));
                break;
            }
        case Effect.BlackIn : {
                self.color = colorBlack;
                endColor = colorNormal;
                yield return StartCoroutine(effectColorChange(self, self.color, endColor, effectTime));
                break;
            }
        case Effect.BlackOut : {
                self.color = colorNormal;
                endColor = colorBlack;
                yield return StartCoroutine(effectColorChange(self, self.color, endColor, effectTime));
                break;
            }
        case Effect.Shake : {
                // shake form none or hide
                self.alpha = 1.0f;
                endColor.a = 255;
                // The present position is recorded as the resting position before the shake.
                currentPos = endPos;
                yield return StartCoroutine(effctShake(self.gameObject));
                break;
            }
        case Effect.Flash : {
                // Flash starts from transparent white, while Flash_Red keeps the current color.
                self.color = new Color32(255, 255, 255, 0);
                yield return StartCoroutine(effectFlash(self, false));
                break;
            }
        case Effect.Flash_Red : {
                yield return StartCoroutine(effectFlash(self, true));
                break;
            }
        default : {
                isEffecting = false;
                break;
            }
        }

        // The finished state is saved here so later effects start from it.
        currentColor = endColor;
        currentPos = endPos;

        yield break;
    }

	#endregion
}
