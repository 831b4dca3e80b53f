/*
 * Passes the summon state picked in the view on to OnSelectedSummonState, and does nothing while
 * no handler is set.
 */
using UnityEngine;

namespace Summon
{
    public class SelectSummonTypeController : MonoBehaviour
    {
        public SelectSummonTypeView     view;

        public System.Action<SummonState> OnSelectedSummonState;


        #region MonoBehaviour functions

        void Awake()
        {
            // Hooked up in Awake so picks are forwarded from the start.
            view.OnSummonStateSelected = SelectedSummonState;
        }
        #endregion

        void SelectedSummonState(SummonState state)
        {
            if (OnSelectedSummonState != null) OnSelectedSummonState(state);
        }

    }
}
