/*
 * Runs the flow for a player without enough PvP tickets. Show creates a handler that keeps the
 * caller's callbacks and opens the shortage dialog. Confirming there opens the diamond shop if the
 * balance is below the recovery price, and otherwise asks to buy with crystal. Confirming that
 * sends the ticket recovery request, whose success and failure go to the caller's callbacks. The
 * request component lives on a child named "NoTicketHandler" under the target object; it is reused
 * if found and created if not.
 */
using UnityEngine;
using Velnelix.ServerAccess;

namespace Battle.PvP
{
    public class Ticket
    {
        public class NotEnoughHandler
        {
            protected System.Action callbackOnCancelBuy;
            protected System.Action callbackOnCancelUsingCrystal;
            protected BaseRequest.ExtendSucceededCallback callbackOnSuccess;
            protected BaseRequest.ExtendSucceededCallback callbackOnFailed;
            protected System.Action callbackOnCrystalShopClosed;

            protected GameObject targetGameObj;
            
            public static void Show(GameObject targetGameObj, string iconName, System.Action callbackOnCancelBuy, System.Action callbackOnCancelUsingCrystal, BaseRequest.ExtendSucceededCallback callbackOnSuccess, BaseRequest.ExtendSucceededCallback callbackOnFailed, System.Action callbackOnCrystalShopClosed)
            {
                NotEnoughHandler handler = new NotEnoughHandler()
                {
                    targetGameObj = targetGameObj,
                    callbackOnCancelBuy = callbackOnCancelBuy,
                    callbackOnCancelUsingCrystal = callbackOnCancelUsingCrystal,
                    callbackOnSuccess = callbackOnSuccess,
                    callbackOnFailed = callbackOnFailed,
                    callbackOnCrystalShopClosed = callbackOnCrystalShopClosed
                };

                // The handler is kept alive only by the delegates passed here. Cancel goes
                // straight to the caller's callbackOnCancelBuy.
                Dialog.ShowTicketNotEnough(iconName, handler.OnConfirmBuyTicket, handler.callbackOnCancelBuy);
            }

            private void OnConfirmBuyTicket()
            {
                // If the price is 5 and the balance is 3, the diamond shop opens instead of the
                // crystal purchase dialog.
                if (CommData.MemberMe.item.diamond < Setting.PRICE_OF_RECOVER_PVP_TICKETS)
                {
                    ViewDiamondItemList.ShowDiamondShow(false, callbackOnCrystalShopClosed);
                }
                else
                {
                    Dialog.ShowBuyTicketUsingCrystal(OnConfirmUsingCrystal, callbackOnCancelUsingCrystal);
                }
            }

            private void OnConfirmUsingCrystal()
            {
                ExecuteAPI();
            }

            /// <summary>
            /// args go unchanged to CoroutineRequest. OnConfirmUsingCrystal passes none.
            /// </summary>
            public void ExecuteAPI(params object[] args)
            {
                var api = GetApi();
                api.extendSucceededCallBack = callbackOnSuccess;
                api.extendFailedCallBack = callbackOnFailed;

                api.CoroutineRequest(args);
            }

            APIPvpTicketRecover GetApi()
            {
                APIPvpTicketRecover api;

                // transform.Find matches direct children by name only, so the component is reused
                // only when it hangs directly under targetGameObj.
                Transform childTran = targetGameObj.transform.Find("NoTicketHandler");
                if (childTran != null)
                {
                    api = childTran.gameObject.GetComponent<APIPvpTicketRecover>();
                }
                else
                {
                    api = (new GameObject()
                    {
                        name = "NoTicketHandler",
                        transform = { parent = targetGameObj.transform }
    
                    }).AddComponent<APIPvpTicketRecover>();
                }

                return api;
            }
        }

    }

}
