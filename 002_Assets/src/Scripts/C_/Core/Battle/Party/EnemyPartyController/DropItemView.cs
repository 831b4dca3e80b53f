using UnityEngine;

namespace Pelsaza.Battle
{
    /// <summary>
    /// 倒した敵が落とす報酬（クリスタル）の表示
    /// </summary>
    public class DropItemView : MonoBehaviour
    {
        // レアリティ順のクリスタル画像
        public Sprite[] crystals;

        public SpriteRenderer crystalRenderer;

        public void SetCrystal(int rarity)
        {
            this.crystalRenderer.sprite = this.crystals[rarity - 1];
        }

        // 報酬が落ちる演出
        public void DropItemAction()
        {
            this.gameObject.SetActive(true);
            foreach (UITweener tweener in this.GetComponentsInChildren<UITweener>())
            {
                tweener.ResetToBeginning();
                tweener.PlayForward();
            }
        }
    }
}
