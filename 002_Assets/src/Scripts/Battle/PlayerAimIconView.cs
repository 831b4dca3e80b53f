/*
 * Shows a counter label: AddAimNum increments the count and updates the text, while hiding the
 * icon resets the count without changing the label.
 */
using UnityEngine;

namespace Pelsaza.Battle
{
    public class PlayerAimIconView : MonoBehaviour
    {
        public UILabel labelAimNum;
        private int num;

        public void SetActive(bool active)
        {
            gameObject.SetActive(active);

            if (!active)
            {
                num = 0;
            }
        }

        public void AddAimNum()
        {
            ++num;
            labelAimNum.text = num.ToString();
        }
    }
}
