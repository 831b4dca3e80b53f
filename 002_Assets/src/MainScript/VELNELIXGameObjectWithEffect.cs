/*
 * Runs position effects on a plain GameObject. Callers request an effect with execEffect; the next
 * Update consumes runEffect and either starts it or, if one is still running, sets isEffectStop so
 * the running coroutines bail out, and the new request is dropped. Only Shake, move_up and
 * move_down start coroutines; every other mode just clears isEffecting at once.
 */
using UnityEngine;

public class VELNELIXGameObjectWithEffect : VELNELIXBaseWithEffect
{
    void Awake()
    {
        currentPos = gameObject.transform.localPosition;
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
            // The new request is not queued; it only stops the current effect, so execEffect must
            // be called again to run it.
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
    public void execEffect(Effect ef, float time = 0.1f)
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
        isEffecting = true;
        isEffectStop = false;
        Vector3 nowPos = gameObject.transform.localPosition;
        // Baseline the motion returns to and that a stop restores.
        currentPos = nowPos;
        float topPos = 0;

        switch (effectMode)
        {
            case Effect.Show:
                isEffecting = false;
                break;
            case Effect.Hide:
                isEffecting = false;
                break;
            case Effect.FadeIn:
                isEffecting = false;
                break;
            case Effect.FadeOut:
                isEffecting = false;
                break;
            case Effect.BlackIn:
                isEffecting = false;
                break;
            case Effect.BlackOut:
                isEffecting = false;
                break;
            case Effect.Shake:
                StartCoroutine(effctShake(gameObject));
                break;
            case Effect.move_up:
                // Target y is absolute: y 100 with height 25 gives 125 for move_up and 75 for
                // move_down.
                topPos = currentPos.y + effectUpDownheight;
                StartCoroutine(effctUpDown(gameObject, topPos));
                break;
            case Effect.move_down:
                topPos = currentPos.y - effectUpDownheight;
                StartCoroutine(effctUpDown(gameObject, topPos));
                break;
            default:
                isEffecting = false;
                break;
        }
    }
}
