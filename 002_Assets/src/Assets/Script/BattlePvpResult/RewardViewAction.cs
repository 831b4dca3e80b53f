/*
 * Steps of the reward sequence, each acting on targetGameObj when Act is called. Only the timer
 * defers work: it starts a TimerBase on its target and invokes callback when time is up, which
 * RewardInfoController uses to resume its run. The frame step passes its duration to an
 * IRewardFrame and then starts it.
 */
using UnityEngine;

namespace BattlePvpResult
{
	public class RewardViewAction
	{
		public GameObject targetGameObj;

		public virtual void Act()
		{
		}
	}

	public class RewardViewActionPlayAnim : RewardViewAction
	{
		public override void Act()
		{
			AnimGroupHandler ag = targetGameObj.GetComponent<AnimGroupHandler>();
			ag.replay = true;
		}
	}

	public class RewardViewActionSetActive : RewardViewAction
	{
		public bool active;

		public override void Act()
		{
			targetGameObj.SetActive(active);
		}
	}

	public class RewardViewActionTimer : RewardViewAction
	{
		public float duration;
		public System.Action callback;

		public override void Act()
		{
			TimerBase.Begin(targetGameObj, duration, OnTimeUp);
		}

		protected void OnTimeUp()
		{
			if (callback != null)
			{
				callback();
			}
		}
	}

	public class RewardViewActionFrame : RewardViewAction
	{
		public IRewardFrame rewardFrame;
		public float duration;
		public System.Action callback;

		public override void Act()
		{
			rewardFrame.SetDuration(duration);
			rewardFrame.Act();
		}
	}
}
