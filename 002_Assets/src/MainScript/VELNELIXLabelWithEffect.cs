/*
 * Drives colour, alpha and shake effects and typewriter text on this object's UILabel. execEffect
 * only records the request; Update starts it on the next frame unless an effect is running, in
 * which case it sets isEffectStop and drops the request. runningEffect sets the starting state,
 * launches base-class coroutines and records the colour and position to return to.
 * setTypewriterMessage is a coroutine the caller starts itself, independent of the effect flags.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// UILabelを操作するスクリプトです
/// 非同期に処理を行うため処理が重い箇所ではisEffectingsを見て
/// エフェクトの実行が終わるのを待つ処理を入れてもよいかと思います
/// </summary>
/// 
[RequireComponent(typeof(UILabel))]
[AddComponentMenu("VELNELIX/UI/LabelWithEffect")]
public class VELNELIXLabelWithEffect : VELNELIXBaseWithEffect
{
    public UILabel self;
    public TypewriterEffect te;

    void Awake()
    {
        // Caches the label; setTypewriterMessage fetches it again if it is still null.
        self = gameObject.GetComponent<UILabel>();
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
    /// タイプライタ表示
    /// </summary>
    /// <param name="msg">表示するテキスト</param>
    /// <param name="charPerSecond">1秒あたりの表示文字数</param>
    /// <returns></returns>
    public IEnumerator setTypewriterMessage(string msg, int charPerSecond=40)
    {
        if (self == null)
        {
            self = gameObject.GetComponent<UILabel>();
        }

        if (msg == null)
        {
            self.text = null;
            yield break;
        }
        te = gameObject.GetComponent<TypewriterEffect>();
        if(te != null)
        {
            // An earlier typewriter is removed and its stored mText is shown at once for 0.5 s
            // before the new message starts.
            string pre_msg = te.mText;
            Destroy(te);
            self.text = pre_msg;
            yield return new WaitForSeconds(0.5f);
        }
        self.alpha = 1;
        self.text = msg;
        // Added after the text is set so the new component reveals msg at charPerSecond characters
        // per second.
        self.gameObject.AddComponent("TypewriterEffect");
        te = gameObject.GetComponent<TypewriterEffect>();
        te.charsPerSecond = charPerSecond;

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
        isEffecting = true;
        isEffectStop = false;
        // Starts as the label's colour; each case adjusts it into the colour the effect ends on.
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
                // Alpha is forced to 0 and the fade runs to the label's own colour at full alpha,
                // so FadeIn always starts invisible.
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
            default:
                isEffecting = false;
                break;
        }
        // Written after the coroutine has started, so currentColor holds the end colour and
        // currentPos the position when the effect began.
        currentColor = nowColor;
        currentPos = nowPos;
    }
}
