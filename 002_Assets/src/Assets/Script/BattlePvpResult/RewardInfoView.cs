/*
 * Groups the slider, reward list and button list views that the reward controller uses.
 */
using UnityEngine;

namespace BattlePvpResult
{
	public class RewardInfoView : MonoBehaviour
	{
		public BattlePointSliderView battlePointSliderView;
		public RewardView rewardView;
		public ButtonListView buttonListView;
	}
}
