/*
 * Shared state and coroutines for UI effects that subclasses launch from their Update.
 * movePosition interpolates a transform's local x and y over real time, and effctShake and
 * effctUpDown chain it into left-right and up-and-back motions around currentPos;
 * effectColorChange interpolates a widget colour, and effectFlash chains two such fades. The
 * effect coroutines clear isEffecting as they finish and check isEffectStop between steps, bailing
 * out and restoring position or colour when it is set. Subclasses store currentPos, and
 * currentColor where used, before starting an effect, since the coroutines return to those values.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// エフェクト処理が可能なスクリプト
/// エフェクト追加する場合は列挙子Effectとswitch_caseの追加をお願いします・・・
/// </summary>
public class VELNELIXBaseWithEffect : MonoBehaviour {

    protected Color32 colorNormal = new Color32(255, 255, 255, 255);

    protected Color32 colorBlack = new Color32(0, 0, 0, 255);
    /// <summary>
    /// true＝runState中
    /// 外から操作抑止のため取りうる値はtrue/falseの2つだけ
    /// </summary>
    protected bool isEffectStop = false;

    /// <summary>
    /// 登録されたエフェクトの列挙
    /// </summary>
    public enum Effect
    {
        None,
        Show,
        Hide,
        FadeIn,
        FadeOut,
        BlackIn,
        BlackOut,
        Shake,
        Flash,
        Flash_Red,
		move_up,
		move_down,
    }

    /// <summary>
    /// Duration in seconds, set by each subclass's execEffect before an effect starts; shake and
    /// up-down split it into sections.
    /// </summary>
    protected float effectTime = 0.5f;
    /// <summary>
    /// Offsets in local-position units: shake moves this far to each side of currentPos, and
    /// move_up or move_down move this far vertically.
    /// </summary>
    protected int effectShakeWidth = 5;
    protected int effectUpDownheight = 25;

    /// <summary>
    /// エフェクト使用前の位置やら色やらを保存しておきます。使い方が紛らわしい・・・
    /// </summary>
    protected Vector3 currentPos;
    /// <summary>
    /// Colour a stopped effect restores; effectFlash sets it to the opaque flash colour when it
    /// begins.
    /// </summary>
    protected Color32 currentColor;

    /// <summary>
    /// エフェクト実行まえのオブジェクトのポジションやカラーコードを保存します。
    /// ロードしてもとに戻したいなーと思ったときに使ってください。
    /// 使い方が紛らわしい・・・
    /// </summary>
    public bool isEffecting;
    /// <summary>
    /// Public so an effect can be requested from outside; each subclass's Update reads runEffect,
    /// clears it, and starts effectMode.
    /// </summary>
    public Effect effectMode = Effect.None;
    public bool runEffect = false;

    void Start()
    {
    }


    void Update()
    {
    }

    protected IEnumerator movePosition(GameObject self, Vector3 start, Vector3 end, float changeTime)
    {
        // Uses realtimeSinceStartup, so the motion keeps its speed when Time.timeScale is zero or
        // changed.
        float startTime = Time.realtimeSinceStartup;
        float diff = end.x - start.x;
        float diffY = end.y - start.y;
        self.transform.localPosition = start;
        // Loops until x and y equal the end exactly, which the clamp of progress to 1 brings about
        // once changeTime has passed; z is kept from the current position.
        while (self.transform.localPosition.x != end.x || self.transform.localPosition.y != end.y)
        {
		if(isEffectStop){
			yield break;
		}
            float nowTime = Time.realtimeSinceStartup;
            float diffTime = nowTime - startTime;
            if (diffTime > changeTime)
            {
                diffTime = changeTime;
            }
            // Example: start.x 0, end.x 10, changeTime 0.2 and 0.1 s elapsed give progress 0.5 and
            // x 5. A changeTime of zero clamps diffTime to 0, so progress is NaN and the NaN
            // checks snap to the end.
            float progress = diffTime / changeTime;

            float posX = start.x + diff * progress;
            if (float.IsNaN(posX))
            {
                posX = end.x;
            }
            float posY = start.y + diffY * progress;
            // Forcing y to end.y at progress 1 keeps float rounding from holding the loop open.
            if (float.IsNaN(posY) || progress >= 1f)
            {
                posY = end.y;
            }

            Vector3 pos = new Vector3(posX, posY, self.transform.localPosition.z);
            self.transform.localPosition = pos;
            yield return 0;
        }
        yield break;
    }

    protected IEnumerator effctShake(GameObject self)
    {
            
		if(self == null || isEffectStop){
			isEffecting = false;
			self.transform.localPosition = currentPos;
			yield break;
		}
        // Offsets come from currentPos, which the caller stores before starting, not from the
        // position at this moment.
        Vector3 leftPos = new Vector3(currentPos.x - effectShakeWidth, currentPos.y, currentPos.z);
        Vector3 rightPos = new Vector3(currentPos.x + effectShakeWidth, currentPos.y, currentPos.z);

        float sectionTime = 0.01f;
        // Example: effectTime 0.4 gives 0.1 s sections, moving 0.05 s left, 0.1 s across, 0.1 s
        // across and 0.05 s back, 0.3 s of motion in all; effect times of 0.04 or less use a fixed
        // 0.01 s section.
        if (effectTime > 0.04f)
        {
            sectionTime = effectTime / 4;
        }

        yield return StartCoroutine(movePosition(self, currentPos, leftPos, sectionTime / 2));
        if(self == null || isEffectStop){
			isEffecting = false;
	       self.transform.localPosition = currentPos;
			yield break;
		}
        yield return 0;

        yield return StartCoroutine(movePosition(self, leftPos, rightPos, sectionTime));
        if(self == null || isEffectStop){
			isEffecting = false;
	        self.transform.localPosition = currentPos;
			yield break;
		}
        yield return 0;

        // This second pass starts at leftPos again, because movePosition first places the object
        // at its start position.
        yield return StartCoroutine(movePosition(self, leftPos, rightPos, sectionTime));
        if(self == null || isEffectStop){
			isEffecting = false;
			self.transform.localPosition = currentPos;
			yield break;
		}
        yield return 0;

        yield return StartCoroutine(movePosition(self, rightPos, currentPos, sectionTime / 2));
        if(self == null || isEffectStop){
			isEffecting = false;
	        self.transform.localPosition = currentPos;
			yield break;
		}
        yield return 0;
        
		isEffecting = false;
    }

	protected IEnumerator effctUpDown(GameObject self, float height)
    {
        if (self == null || isEffectStop)
        {
            isEffecting = false;
            self.transform.localPosition = currentPos;
            yield break;
        }
        // height is an absolute local y worked out by the caller, not an offset.
        Vector3 movePos = new Vector3(currentPos.x, height, currentPos.z);

		float sectionTime = 0.01f;
        // The up and back legs each take half of effectTime, with a pause at the top; an
        // effectTime of 0.02 or less uses 0.01 s per leg.
        if (effectTime > 0.02f)
        {
            sectionTime = effectTime / 2;
        }

        yield return StartCoroutine(movePosition(self, currentPos, movePos, sectionTime));
        if (self == null || isEffectStop)
        {
            isEffecting = false;
            self.transform.localPosition = currentPos;
            yield break;
        }

        // This pause uses scaled game time, unlike the movement legs.
        yield return new WaitForSeconds(0.1f);
		
        yield return StartCoroutine(movePosition(self, movePos, currentPos, sectionTime));
        if (self == null || isEffectStop)
        {
            isEffecting = false;
	        self.transform.localPosition = currentPos;
			yield break;
		}

        yield return 0;
        self.transform.localPosition = currentPos;
		isEffecting = false;
		
    }
    /// <summary>
    /// 色を徐々に変化させるエフェクト
    /// </summary>
    /// <param name="self">対象となるLabel / Sprite</param>
    /// <param name="startColor">始まりの色</param>
    /// <param name="endColor">終わりの色</param>
    /// <param name="changeTime">カラーが変化する時間(秒)</param>
    /// <returns>特になし</returns>
    protected IEnumerator effectColorChange(UIWidget self, Color32 startColor, Color32 endColor, float changeTime)
    {
        // Channels are interpolated as 0–255 integers and truncated to bytes. Example: alpha 0 to
        // 255 over 0.3 s, 0.15 s in, gives 127; the loop ends once progress reaches 1 and the
        // colour equals endColor.
        self.color = (Color)startColor;
        float startTime = Time.realtimeSinceStartup;
        int diffR = endColor.r - startColor.r;
        int diffG = endColor.g - startColor.g;
        int diffB = endColor.b - startColor.b;
        int diffA = endColor.a - startColor.a;
        Color32 setColor = new Color32();
        while (self.color != (Color)endColor)
        {
		// A stop jumps straight to endColor rather than back to the start colour, unlike the
		// motion coroutines.
		if(isEffectStop){
			isEffecting = false;
			self.color = (Color)endColor;
			yield break;
		}
            float nowTime = Time.realtimeSinceStartup;
            float diffTime = nowTime - startTime;
            if (diffTime > changeTime)
            {
                diffTime = changeTime;
            }
            float progress = diffTime / changeTime;
            setColor.r = (byte)(startColor.r + diffR * progress);
            setColor.g = (byte)(startColor.g + diffG * progress);
            setColor.b = (byte)(startColor.b + diffB * progress);
            setColor.a = (byte)(startColor.a + diffA * progress);
            self.color = setColor;

            yield return 0;
        }

        isEffecting = false;
    }

    protected IEnumerator effectFlash(UIWidget self, bool isRed)
    {
        if(self == null || isEffectStop){
			isEffecting = false;
			self.transform.localPosition = currentPos;
			yield break;
		}
        // Starts from the widget's current colour as bytes; a red flash replaces it with a fixed
        // colour.
        byte colorR = (byte)(self.color.r * 255);
        byte colorG = (byte)(self.color.g * 255);
        byte colorB = (byte)(self.color.b * 255);
        byte colorA = (byte)(self.color.a * 255);

        if (isRed)
        {
            colorR = 219;
            colorG = 32;
            colorB = 32;
            colorA = 127;
        }
        // A zero alpha is promoted to opaque so the flash is visible; the sprite's Flash case
        // zeroes alpha first to get this.
        if(colorA == 0)
        {
            colorA = 255;
        }
        Color32 colAlpha = new Color32(colorR, colorG, colorB, 0);
        Color32 colNonAlpha = new Color32(colorR, colorG, colorB, colorA);

        // Stored so a stop leaves the flash colour fully visible.
        currentColor = colNonAlpha;
        // Fades in over 0.3 s, then out over 0.2 s, ending transparent.
        yield return StartCoroutine(effectColorChange(self, colAlpha, colNonAlpha, 0.3f));

        if(isEffectStop){
			isEffecting = false;
			self.color = currentColor;
			yield break;
		}

        yield return 0;

        // Set again because the first effectColorChange cleared it on finishing; the second fade
        // clears it at the end.
        isEffecting = true;
        yield return StartCoroutine(effectColorChange(self, colNonAlpha, colAlpha, 0.2f));
        if(isEffectStop){
			isEffecting = false;
			self.color = currentColor;
			yield break;
		}
    }
}
