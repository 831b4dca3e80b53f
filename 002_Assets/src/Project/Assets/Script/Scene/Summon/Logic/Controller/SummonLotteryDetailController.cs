/*
 * Shows the web page listed for a lottery box and raises OnClose when the view closes it.
 */
using UnityEngine;

namespace Summon
{
    public class SummonLotteryDetailController : MonoBehaviour
    {
        public SummonLotteryDetailView view;

        public System.Action OnClose;

        #region MonoBehaviour functions

        void Awake()
        {
            view.CloseWebView = () => {
                if (OnClose != null) OnClose();
            };
        }

        #endregion


        public void DisplayDetail(int boxID)
        {
            string url = string.Empty;
            // On a miss TryGetValue sets url to null, and the {0} placeholder is left unfilled
            // here.
            LotteryDetailList.detailURL.TryGetValue(boxID, out url);

            view.Display(url);
        }
    }
}
