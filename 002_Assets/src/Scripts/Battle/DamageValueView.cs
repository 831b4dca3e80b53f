using UnityEngine;

namespace Pelsaza.Battle
{
    /// <summary>
    /// ユニットが受けたダメージ・回復の数値の表示
    /// </summary>
    public class DamageValueView : MonoBehaviour
    {
        public enum ResultDisplayType
        {
            _DAMAGE,
            _RECOVER
        }

        public UILabel labelValue;

        public void DisplayResult(ResultDisplayType displayType, int value)
        {
            labelValue.text = value.ToString();
            labelValue.color = displayType == ResultDisplayType._RECOVER ? Color.green : Color.white;

            gameObject.SetActive(true);
            foreach (UITweener tweener in GetComponentsInChildren<UITweener>())
            {
                tweener.ResetToBeginning();
                tweener.PlayForward();
            }
        }
    }
}
