using UnityEngine;

/// <summary>
/// 表示幅に収まらないリーダースキルの説明を横に流す
/// </summary>
public class PartySkillMarquee : MonoBehaviour
{
    // 流すラベル
    public UILabel label;
    // 表示できる幅
    public float visibleWidth = 260f;
    // 流れる速さ（1秒あたり）
    public float speed = 60f;

    Vector3 startPosition;
    bool isInitialized = false;

    /// <summary>
    /// ラベルを流す。keepPositionがfalseの時は先頭に戻してから流し直す
    /// </summary>
    public void SetTween(bool keepPosition)
    {
        if (!isInitialized)
        {
            startPosition = label.transform.localPosition;
            isInitialized = true;
        }

        if (!keepPosition)
        {
            label.transform.localPosition = startPosition;
        }

        TweenPosition tween = label.GetComponent<TweenPosition>();
        float overflow = label.printedSize.x * label.transform.localScale.x - visibleWidth;
        if (overflow <= 0f)
        {
            // 収まる時は流さない
            if (tween != null)
            {
                tween.enabled = false;
            }
            label.transform.localPosition = startPosition;
            return;
        }

        tween = TweenPosition.Begin(label.gameObject, overflow / speed, startPosition - new Vector3(overflow, 0f, 0f));
        tween.from = startPosition;
        tween.style = UITweener.Style.Loop;
    }
}
