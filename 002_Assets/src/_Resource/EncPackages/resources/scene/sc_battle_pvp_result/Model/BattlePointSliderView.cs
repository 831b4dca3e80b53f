/*
 * Holds the battle-point panel's current-points label, points-to-rank label and progress slider.
 */
using UnityEngine;

namespace BattlePvpResult
{
	public class BattlePointSliderView : MonoBehaviour 
	{
		public UILabel labelCurrent;
		public UILabel labelUpToRankUp;
		public UISlider sliderPercentage;
	}
}
