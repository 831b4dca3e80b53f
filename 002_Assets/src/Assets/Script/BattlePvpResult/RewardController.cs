/*
 * Hides the reward view at Start and shows it when the result state becomes Reward; the Init state
 * is received but changes nothing.
 */
using UnityEngine;

namespace BattlePvpResult
{
	public class RewardController : FrameBaseController
	{
		public RewardView view = null;

		private void Start()
		{
			view.gameObject.SetActive(false);
		}


		protected override void HdrStateChanged (Message msg)
		{
			if(msg.MessageValue == BattlePvpResultManager.State.Reward.ToString())
			{
				HandleStateReward();
			}
			else if(msg.MessageValue == BattlePvpResultManager.State.Init.ToString())
			{
				HandleStateInit();
			}
		}

		private void HandleStateInit()
		{
		}

		private void HandleStateReward()
		{
			view.gameObject.SetActive(true);
		}
	}
}
