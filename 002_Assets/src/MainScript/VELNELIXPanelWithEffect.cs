/*
 * Drives alpha fades and shake on this object's UIPanel. Unlike the sibling classes, execEffect
 * waits instead of overwriting a pending request: it polls until Update consumes it, then submits
 * the new one. syncExecEffect runs an effect directly as a nested coroutine so a caller can yield
 * until it completes, skipping Update. runningEffect is itself a coroutine and fades with
 * effectAlphaChange instead of the colour coroutine.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// UIPanelを操作するスクリプトです
/// </summary>
/// 

[RequireComponent(typeof(UIPanel))]
[AddComponentMenu("VELNELIX/UI/PanelWithEffect")]
public class VELNELIXPanelWithEffect : VELNELIXBaseWithEffect
{
    public UIPanel self;

    void Awake()
    {
        self = gameObject.GetComponent<UIPanel>();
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
            // A running effect is told to stop and this request is dropped.
            isEffectStop = true;
            return;
        }

        StartCoroutine(runningEffect());
    }

    /// <summary>
    /// Effectを実行します
    /// </summary>
    /// <param name="ef">Effectで行いたいエフェクトをつけてください</param>
    /// <param name="time">エフェクトの実行時間です。</param>
    public void execEffect(Effect ef, float time = 1)
    {
        // runEffect is still true when Update has not run since the previous request.
        if (runEffect)
        {
            StartCoroutine(stopEffect(ef, time));
            return;
        }

        effectTime = time;
        effectMode = ef;
        runEffect = true;
    }

    private IEnumerator stopEffect(Effect ef, float time)
    {
        while (runEffect)
        {
            // Uses scaled time, so the wait does not finish while Time.timeScale is zero.
            yield return new WaitForSeconds(0.1f);
        }

        effectTime = time;
        effectMode = ef;
        runEffect = true;
        yield break;
    }

    public IEnumerator syncExecEffect(Effect ef, float time = 1)
    {
        // Returns at once if a request is pending, so the caller's yield ends without any effect
        // running.
        if (runEffect)
        {
            yield break;
        }

        effectTime = time;
        effectMode = ef;

        // The nested yield makes the caller wait until the whole effect finishes.
        yield return StartCoroutine(runningEffect());
    }

    /// <summary>
    /// やる気のあるエフェクト
    /// nowEffectがnoneだったら、effectModeに記録されたエフェクトを実行します
    /// </summary>
    private IEnumerator runningEffect()
    {
        isEffecting = true;
        isEffectStop = false;
        Vector3 nowPos = self.transform.localPosition;

        switch (effectMode)
        {
            case Effect.Show:
                self.alpha = 1;
                isEffecting = false;
                break;
            case Effect.Hide:
                self.alpha = 0;
                isEffecting = false;
                break;
            case Effect.FadeIn:
                // Fades from the panel's current alpha, so a FadeIn on a half-visible panel covers
                // only the remaining half in the same effectTime.
                yield return StartCoroutine(effectAlphaChange(self.alpha, 1, effectTime));
                break;
            case Effect.FadeOut:
                yield return StartCoroutine(effectAlphaChange(self.alpha, 0, effectTime));
                break;
            case Effect.BlackIn:
                isEffecting = false;
                break;
            case Effect.BlackOut:
                isEffecting = false;
                break;
            case Effect.Shake:
                currentPos = nowPos;
                yield return StartCoroutine(effctShake(self.gameObject));
                break;
            case Effect.Flash:
                isEffecting = false;
                break;
            case Effect.Flash_Red:
                isEffecting = false;
                break;
            default:
                isEffecting = false;
                break;
        }
        // Runs after the awaited effect ends, so currentPos holds the position from when the
        // effect began.
        currentPos = nowPos;
    }

   
    private IEnumerator effectAlphaChange(float startAlpha, float endAlpha, float changeTime)
    {
        self.alpha = startAlpha;
        float startTime = Time.realtimeSinceStartup;
        float diff = endAlpha - startAlpha;

        // Waits one frame before the first step.
        yield return 0;
        while (self.alpha != endAlpha)
        {
            float nowTime = Time.realtimeSinceStartup;
            float diffTime = nowTime - startTime;
            if (diffTime > changeTime)
            {
                diffTime = changeTime;
            }
            float progress = diffTime / changeTime;
            float value = startAlpha + (diff * progress);
            // Clamps overshoot in either direction so the exact equality test ends the loop.
            // Example: 0.2 to 1 over 0.5 s, 0.25 s in, gives 0.6.
            if ((startAlpha > endAlpha && value < endAlpha) ||
                (startAlpha <= endAlpha && value > endAlpha))
            {
                value = endAlpha;
            }
            self.alpha = value;
            yield return 0;
        }
        isEffecting = false;
    }
}
