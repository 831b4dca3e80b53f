/*
 * Puts the text chosen by the marquee controller into the label.
 */
using UnityEngine;

namespace QuestStory
{
	public class QuestStoryMarqueeView : MonoBehaviour
	{
		public UILabel marqueeLabel;
		
		public void DisplayMarquee (string tip)
		{
			marqueeLabel.text = tip;
		}
	}
}
