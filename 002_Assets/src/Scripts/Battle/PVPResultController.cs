/*
 * Shows the win sprite when result is 1 and the lose sprite otherwise, plays its TweenScale, and
 * after three seconds re-enables all daemons and loads the PVP result scene.
 */
using System.Collections;
using UnityEngine;

namespace Pelsaza.Battle
{
    public class PVPResultController : MonoBehaviour
    {
        public Sprite spriteWin;
        public Sprite spriteLose;
        public SpriteRenderer spriteRendererResult;

        public IEnumerator ShowPVPResult(int result)
        {
            spriteRendererResult.sprite = result == 1 ? spriteWin : spriteLose;
            UITweener tweener = spriteRendererResult.GetComponent<TweenScale>();
            tweener.enabled = true;
            tweener.PlayForward();

            yield return new WaitForSeconds(3);

            DaemonManager.SetAllDaemonsActive(true);

            Application.LoadLevel("sc_battle_pvp_result");            
        }
    }
}
