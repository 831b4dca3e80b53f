/*
 * Feeds the summon lottery list view and forwards its events. Init picks the lotteries for the
 * requested state from the locally stored lottery list and splits them by box id: below 100 for
 * MIX, 100 and above for IP. Selection and line-up button clicks from the view are passed on
 * through the public delegates. After a selection, the direction arrows are recomputed from the
 * centered item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Summon
{
    public class LotteryListController : MonoBehaviour
    {
        public LotteryListView view;

        private SummonState currentState;
        public Action<DataLotteryList.DataLottery> OnSelectedLottery;
        public Action<DataLotteryList.DataLottery> OnDisplayLineup;
        public Action<EnumDirection> OnChangeDirection;

        void Awake()
        {
            view.OnSelected = new Action<DataLotteryList.DataLottery>(OnViewSelectedLottery);
            view.OnDisplayLineUp = new Action<DataLotteryList.DataLottery>(OnDisplayLineupButtonClicked);
        }

        void OnViewSelectedLottery(DataLotteryList.DataLottery lottery)
        {
            if (OnSelectedLottery != null)
            {
                OnSelectedLottery(lottery);
            }
            // The arrows are recomputed right after a selection, using the view's currently
            // centered object.
            OnViewMovieFinished(view.centerOnChild.mCenteredObject);
        }

        void OnViewMovieFinished(GameObject go)
        {
            if (view.listRoot.childCount <= 1)
            {
                SendDirectionTipDelegate(EnumDirection.None);
                return;
            }

            // With three or more items both arrows show. Only a two-item list depends on position:
            // index 0 gives Right and index 1 gives Left.
            if (view.listRoot.childCount >= 3)
            {
                SendDirectionTipDelegate(EnumDirection.Both);
                return;
            }

            int index = go.transform.GetSiblingIndex();
            if (index == 0)
            {
                SendDirectionTipDelegate(EnumDirection.Right);
                return;
            }

            if (index == view.listRoot.childCount - 1)
            {
                SendDirectionTipDelegate(EnumDirection.Left);
                return;
            }

            SendDirectionTipDelegate(EnumDirection.Right);
        }

        void SendDirectionTipDelegate(EnumDirection dir)
        {
            if (OnChangeDirection != null)
            {
                OnChangeDirection(dir);
            }
        }

        void OnDisplayLineupButtonClicked( DataLotteryList.DataLottery lottery )
        {
            if( OnDisplayLineup != null )
            {
                OnDisplayLineup(lottery);
            }
        }

        public void Init(SummonState state)
        {
            List<DataLotteryList.DataLottery> dataList = new List<DataLotteryList.DataLottery>();
            
            // The list is regenerated only when the state differs from the last one. currentState
            // starts at the enum's default, so a first call with that value builds nothing. Any
            // state other than IP or MIX generates an empty list.
            if (currentState != state)
            {
                currentState = state;

                if ( state == SummonState.IP)
                {
                    dataList = GetLottery_IP();
                }
                else if (state == SummonState.MIX)
                {
                    dataList = GetLottery_Mix();
                }

                view.Generate(state, dataList);
            }
        }

        public void Move(EnumDirection dir)
        {
            view.OnMove(dir);
        }

        #region Analysis data
        
        private List<DataLotteryList.DataLottery> GetLottery_Mix()
        {
            // The lottery list is read from local JSON on every call, not taken from
            // CommData.Lottery.
            DataLotteryList data = LocalStorage<DataLotteryList>.LoadFromJson();

            var query = data.items.Where(
                item => item.unit_lottery_box_id < 100);

            return query.ToList();
        }

        private List<DataLotteryList.DataLottery> GetLottery_IP()
        {
            DataLotteryList data = LocalStorage<DataLotteryList>.LoadFromJson();

            var query = data.items.Where(
                item => item.unit_lottery_box_id >= 100);

            return query.ToList();
        }

        #endregion
    }
}
