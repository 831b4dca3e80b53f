/*
 * Inspector references to the member panel's labels and exp slider, filled by
 * MemberInfoController.
 */
using UnityEngine;

namespace BattlePvpEntrance {
	public class MemberInfoView : MonoBehaviour {
		public UILabel labelHonorName;
		public UILabel labelRecord;
		public UILabel labelPvpExp;
		public UILabel labelUpToRankUp;
		public UISlider sliderPvpExp;
	}
}
