using UnityEngine;

namespace Summon
{
    /// <summary>
    /// ダウンロードの進み具合（済み数／全体数）を表示する
    /// </summary>
    public class DownloadView : MonoBehaviour
    {
        public UILabel progressLabel;

        private int total;
        private int current;

        public void SetInfo(int count)
        {
            total = count;
            current = 0;
            UpdateLabel();
        }

        public void AddOne()
        {
            current++;
            UpdateLabel();
        }

        void UpdateLabel()
        {
            progressLabel.text = string.Format("{0}/{1}", current, total);
        }
    }
}
