/*
 * Drives one button in a horizontal draggable carousel. Each button shades itself by its distance
 * from the carousel centre. While dragging, and until the release spring stops, it broadcasts
 * UpdateStateFromBroadcast to every sibling so they all reshade together. A click changes scene
 * only when UICenterOnChild currently centres this button. Init must run before any update, since
 * it caches the sprite, the centring component, the spring and the centre offset.
 */
using System.Collections;
using UnityEngine;

public class TopScrollButtonHandler : MonoBehaviour
{
    public string nextSceneName;

    UICenterOnChild centerOnChild;
    protected UISprite sprite;
    float offsetX;
    SpringPanel springPanel;

    protected virtual void Start()
    {
        Init();
        UpdateStateFromBroadcast();
    }

    private void Init()
    {
        sprite = transform.FindChild("Background").GetComponent<UISprite>();
        centerOnChild = transform.parent.GetComponent<UICenterOnChild>();

        UIDragPanelContents dragPanelContent = GetComponent<UIDragPanelContents>();
        UIDraggablePanel dragPanel = dragPanelContent.draggablePanel;

        springPanel = dragPanel.GetComponent<SpringPanel>();
        Transform dragParentTr = dragPanel.transform.parent;
        // The x position of the drag panel's parent is taken as the carousel centre that
        // UpdateStateFromBroadcast measures from.
        offsetX = dragParentTr.position.x;
    }

    /// <summary>
    /// ボタンを押す
    /// シーンを遷移させるために
    /// </summary>
    private void OnClick()
    {
        if (!IsCenter()) return; // センターだった場合のみ処理の続きに進む
		if (!string.IsNullOrEmpty(nextSceneName))
		{
        	MessageManager.Instance.SendToListeners(new Message("Scene.Change", nextSceneName));
		}
    }

    /// <summary>
    /// ドラッグ操作
    /// </summary>
    private void OnDrag()
    {
        BroadcastMessageToUpdate();
    }

    /// <summary>
    /// 押した、離したことが検知できるように
    /// </summary>
    /// <param name="state"></param>
    private void OnPress(bool state)
    {
        if (state == false) StartCoroutine(WaitToSpringOver());
    }

    /// <summary>
    /// 画像スクロールアニメーション終了まで
    /// コルーチンで行う更新
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitToSpringOver()
    {
        if (springPanel == null)
        {
            Debug.LogWarning("Spring Panel is null");
            yield break;
        }

        yield return null;  // スクロール開始まで無駄に待つ
        // Reshades every frame until the SpringPanel is disabled.
        while (springPanel.enabled)
        {
            BroadcastMessageToUpdate();
            yield return null;
        }
    }

    /// <summary>
    /// UIDraggableが表示している画像の親へMessageを投げる
    /// </summary>
    private void BroadcastMessageToUpdate()
    {
        transform.parent.BroadcastMessage("UpdateStateFromBroadcast", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// 画像の状態更新
    /// </summary>
    protected virtual void UpdateStateFromBroadcast()
    {
        // 中心からどれだけずれているか計算する
        float x = transform.position.x - offsetX;

        float degree = 90f * x;
        float radian = degree * Mathf.Deg2Rad;
        float tweakValue = 1.3f; // 極大倍率
        // For example: at x 0 the brightness is 1; at x 0.5 it is 1 − 0.707/1.3 ≈ 0.456; at x 1 it
        // is 1 − 1/1.3 ≈ 0.231.
        float shineness = 1f - Mathf.Abs(Mathf.Sin(radian)) / tweakValue;
        sprite.color = new Color(shineness, shineness, shineness);
    }

    /// <summary>
    /// 画像がセンターにあるかないか
    /// </summary>
    protected bool IsCenter()
    {
        if (centerOnChild == null)
        {
            Debug.LogWarning("Can't get center on child , maybe it lost ! Please Check \"Start\" ");
            return false;
        }

        if (centerOnChild.mCenteredObject.GetHashCode() != this.gameObject.GetHashCode())
        {
            Debug.LogWarning("this Button isn't center on child !!");
            return false;
        }
        return true;
    }
}
