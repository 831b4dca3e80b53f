/*
 * Animates the battle-point panel after a PvP battle. Init reads the experience before and after
 * this battle's reward, sets the labels and slider to the starting state, and queues one or two
 * animation segments. Act then plays those segments in order. Each segment runs two formatted
 * label counters and a slider tween together, and the current-points counter's finish callback
 * starts the next segment, so the segments play back to back. Init must run before Act, because
 * Act reads the queue that Init builds.
 */
using UnityEngine;
using System.Collections.Generic;
using BattlePvpResult;

namespace BattlePvpResult
{
	public class BattlePointSliderController : MonoBehaviour, IRewardFrame
	{
		public BattlePointSliderView view;
		/// <summary>
		/// One animation segment, measured as experience within a single level against that level's
		/// requirement.
		/// </summary>
		public class AnimInfo
		{
			public float duration;
			public int curLevelRequiredExp;
			public int orgExpInCurLevel;
			public int newExpInCurLevel;
			public int requiredExpUpToRank;
		}
		protected const float ANIM_DURATION = 0.3f;
		protected int orgExp;
		protected int newExp;
		protected int curLevelRequiredExp;
		protected int orgExpInCurLevel;
		protected int newExpInCurLevel;
		protected int requiredExpUpToRank;

		/// <summary>
		/// Starts at -1 so that the first NextAnim plays index 0.
		/// </summary>
		protected int listIndex = -1;
		protected List<AnimInfo> listAnimInfo;
		/// <summary>
		/// Init copies this value into each segment, so SetDuration only takes effect if it is
		/// called before Init.
		/// </summary>
		public float animDuration = ANIM_DURATION;

		private void Start()
		{
		}

		public void Init()
		{
			this.listIndex = -1;
			this.listAnimInfo = new List<AnimInfo>();
			DataBattlePvp.Item item = CommData.BattlePVP.item;
			AnimInfo mainAnim = new AnimInfo();
			mainAnim.duration = animDuration;
			// The previous total is the current total minus this battle's reward.
			BattlePointCalculator lastRank = new BattlePointCalculator(item.pvp_exp - item.reward_pvp_exp);
			BattlePointCalculator newRank = new BattlePointCalculator(item.pvp_exp);
			mainAnim.orgExpInCurLevel = lastRank.expInLevel;
			mainAnim.newExpInCurLevel = newRank.expInLevel;
			mainAnim.curLevelRequiredExp = lastRank.expRequired;
			mainAnim.requiredExpUpToRank = lastRank.expShortage;
			this.listAnimInfo.Add(mainAnim);
			// On a level change the time is split into two halves, so 0.3 s becomes 0.15 s each. A
			// level up fills the old level to full, then counts the new level from 0. For example,
			// 80 of 100 then 30 of 150 plays 80→100 followed by 0→30. A level down drains the old
			// level to 0, then counts down from the new level's full requirement. Only two
			// segments are built, however far apart the levels are.
			if (newRank.level > lastRank.level)
			{
				mainAnim.duration = animDuration / 2f;
				mainAnim.newExpInCurLevel = lastRank.expRequired;
				AnimInfo subAnim = new AnimInfo();
				subAnim.duration = animDuration / 2f;
				subAnim.orgExpInCurLevel = 0;
				subAnim.newExpInCurLevel = newRank.expInLevel;
				subAnim.curLevelRequiredExp = newRank.expRequired;
				subAnim.requiredExpUpToRank = newRank.expShortage;
				this.listAnimInfo.Add(subAnim);
			}
			else if (newRank.level < lastRank.level)
			{
				mainAnim.duration = animDuration / 2f;
				mainAnim.newExpInCurLevel = 0;
				AnimInfo subAnim = new AnimInfo();
				subAnim.duration = animDuration / 2f;
				subAnim.orgExpInCurLevel = newRank.expRequired;
				subAnim.newExpInCurLevel = newRank.expInLevel;
				subAnim.curLevelRequiredExp = newRank.expRequired;
				subAnim.requiredExpUpToRank = newRank.expShortage;
				this.listAnimInfo.Add(subAnim);
			}
			// Shows the starting state before Act is called; the slider uses the same fraction
			// that PlayAnim starts from.
			this.view.labelCurrent.text = BattlePvpResultManager.LocStringFormat("sc_battle_pvp_result_battle_point", new object[]{mainAnim.orgExpInCurLevel});
			this.view.sliderPercentage.value = (float)mainAnim.orgExpInCurLevel / (float)mainAnim.curLevelRequiredExp;
			this.view.labelUpToRankUp.text = BattlePvpResultManager.LocStringFormat("sc_battle_pvp_entrance_up_to_rank_up", new object[]{mainAnim.requiredExpUpToRank});
		}

		public void Act()
		{
			this.NextAnim();
		}

		public void SetDuration(float duration)
		{
			this.animDuration = duration;
		}

		private void OnAnimFinished()
		{
			this.NextAnim();
		}

		private void NextAnim()
		{
			this.listIndex++;
			// Once past the last segment nothing more is started, so the chain ends.
			if (this.listIndex < this.listAnimInfo.Count)
			{
				this.PlayAnim(this.listAnimInfo[this.listIndex]);
			}
		}

		private void PlayAnim(AnimInfo animInfo)
		{
			// Only this counter carries OnAnimFinished. The other two tweens share its duration
			// and are not waited on.
			NumericFormatLabelAnimHandler.Begin(this.view.labelCurrent, Localization.instance.Get("sc_battle_pvp_result_battle_point"), animInfo.orgExpInCurLevel, animInfo.newExpInCurLevel, animInfo.duration, new System.Action(this.OnAnimFinished));
			// This label counts the gap to the level's requirement. With 100 required and
			// experience going from 80 to 100, it counts from 20 down to 0.
			NumericFormatLabelAnimHandler.Begin(this.view.labelUpToRankUp, Localization.instance.Get("sc_battle_pvp_entrance_up_to_rank_up"), animInfo.curLevelRequiredExp - animInfo.orgExpInCurLevel, animInfo.curLevelRequiredExp - animInfo.newExpInCurLevel, animInfo.duration, null);
			// Set before the tween because SliderAnimHandler.Begin takes its start value from the
			// slider.
			this.view.sliderPercentage.value = (float)animInfo.orgExpInCurLevel / (float)animInfo.curLevelRequiredExp;
			SliderAnimHandler.Begin(this.view.sliderPercentage, (float)animInfo.newExpInCurLevel / (float)animInfo.curLevelRequiredExp, animInfo.duration, null);
		}
	}
}
