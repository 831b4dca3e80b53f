/*
 * Shows "TURN " plus the given text, tweens it in, holds for 1.5 seconds, tweens it out and waits
 * another 0.5 seconds.
 */
using UnityEngine;
using System.Collections;

namespace Pelsaza.Battle
{
    public class TurnView : MonoBehaviour
    {
        public UILabel label;
        public UITweener tweener;

        public IEnumerator ShowTurn(string turn)
        {
            label.text = "TURN " + turn;
            tweener.PlayForward();
            yield return new WaitForSeconds(1.5f);
            tweener.PlayReverse();
            yield return new WaitForSeconds(0.5f);
        }
    }
}
