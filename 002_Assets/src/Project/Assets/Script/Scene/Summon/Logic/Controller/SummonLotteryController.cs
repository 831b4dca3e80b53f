/*
 * Links the lottery list, the purchase logic and the lottery view. Awake routes the view's buttons
 * to the list and purchase controllers, and its back and detail requests to OnBack and
 * OnDisplayLotteryDetail. A lottery picked in the list is shown in the view. Coin and diamond
 * update messages both refresh the view's info.
 */
using UnityEngine;

namespace Summon
{
    public class SummonLotteryController : MonoBehaviour
    {
        public LotteryListController    listController;
        public PurchaseController       purchaseController;
        public SummonLotteryView        view;

        public System.Action              OnBack;
        public System.Action<int>         OnDisplayLotteryDetail;

        #region MonoBehaviour functions

        void Awake()
        {
            view.OnBackClicked              = OnViewBackButtonClicked;
            view.OnDisplayDetail            = OnRequestDisplayLotteryDetail;
            view.OnPurchesButtonClicked     = purchaseController.Execute;
            view.OnRequestMove              = listController.Move;
            listController.OnSelectedLottery = OnSelectedLottery;
            listController.OnChangeDirection = (EnumDirection direction) => view.ChangeDirectionTip(direction);

            MessageManager.Instance.RegisterListener(new Listener("CommonUI.UpdateCoin", gameObject, OnEvent_UpdateMoney));
            MessageManager.Instance.RegisterListener(new Listener("CommonUI.UpdateDiamond", gameObject, OnEvent_UpdateMoney));

        }
        #endregion

        public void Init(SummonState state)
        {
            listController.Init(state);
        }

        public void MoveToSelectedBoxID(int boxID)
        {
            // Goes straight to the list's view rather than through listController.
            listController.view.MoveToSelectedBoxID(boxID);
        }


        void OnViewBackButtonClicked()
        {
            if (OnBack != null) OnBack();
        }

        /// <summary>
        /// Only raises OnDisplayLotteryDetail with the box ID; the detail itself is shown by
        /// whoever handles it.
        /// </summary>
        void OnRequestDisplayLotteryDetail(int boxID)
        {
            if (OnDisplayLotteryDetail != null) OnDisplayLotteryDetail(boxID);
        }

        void OnSelectedLottery(DataLotteryList.DataLottery lottery)
        {
            // SetLottery runs before UpdateInfo so the refreshed info is for the newly picked
            // lottery.
            view.SetLottery(lottery);
            view.UpdateInfo();
        }

        void OnEvent_UpdateMoney(Message msg)
        {
            view.UpdateInfo();
        }
    }
}
