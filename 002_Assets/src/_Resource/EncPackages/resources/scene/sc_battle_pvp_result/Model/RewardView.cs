/*
 * Holds the parts of one honor-list card: tier name, needed points, background, divider and reward
 * content list.
 */
using UnityEngine;

namespace BattlePvpHonorList
{
	public class RewardView : MonoBehaviour 
	{
		public UILabel labelHonorName;
		public UILabel labelNeededBattlePoint;
		public UISprite spriteBackground;
		public UISprite spriteMainLine;
		public ContentListView contentListView;
		public GameObject contentArea;
	}
}
