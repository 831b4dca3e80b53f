/*
 * Hides the rank-up view at Start and shows it once the result state becomes RankUp; nothing here
 * hides it again.
 */
using UnityEngine;

namespace BattlePvpResult
{
	public class RankUpController : FrameBaseController
	{
		public RankUpView view = null;


		private void Start()
		{
			view.gameObject.SetActive(false);
		}


		protected override void HdrStateChanged (Message msg)
		{
			if(msg.MessageValue == BattlePvpResultManager.State.RankUp.ToString())
			{
				view.gameObject.SetActive(true);
			}
		}
	}
}
