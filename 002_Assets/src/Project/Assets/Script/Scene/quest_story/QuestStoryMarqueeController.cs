/*
 * Shows a localized hint in the marquee view that matches the quest page being opened. Each
 * page-display message carries "true" or "false". A "true" value shows that page's hint. A "false"
 * value changes the text only for the mission list, and then falls back to the map hint.
 */
using UnityEngine;
using Page = QuestStoryNavigationManager.QuestPage;

namespace QuestStory
{
	public class QuestStoryMarqueeController : MonoBehaviour
	{
		/// <summary>
		/// 跑馬燈的頁面.
		/// </summary>
		public QuestStoryMarqueeView view;
		
		void Awake()
		{
			InitRegisterListener();
		}
		
		void OnDestroy()
		{
			RemoveRegisterListener();
		}
		
		protected virtual void InitRegisterListener ()
		{
			// Each lambda captures a fixed page, so one handler serves all four messages.
			MessageManager.Instance.RegisterListener (new Listener ("QuestStory.DisplayMissionList", gameObject, msg => OnMessageEvent (msg, Page.Mission))); 
			MessageManager.Instance.RegisterListener (new Listener ("QuestStory.DisplaySupporterList", gameObject, msg => OnMessageEvent (msg, Page.Supporter))); 
			MessageManager.Instance.RegisterListener (new Listener ("QuestStory.DisplayBattleCheck", gameObject, msg => OnMessageEvent (msg, Page.BattleCheck))); 
			MessageManager.Instance.RegisterListener (new Listener ("QuestStory.DisplayStories", gameObject, msg => OnMessageEvent (msg, Page.StoriesList))); 
		}
		
		protected virtual void RemoveRegisterListener()
		{
			// Removes listeners by message name and this gameObject, matching the registrations
			// above.
			MessageManager.Instance.RemoveListener("QuestStory.DisplayMissionList", gameObject);
			MessageManager.Instance.RemoveListener("QuestStory.DisplaySupporterList", gameObject);
			MessageManager.Instance.RemoveListener("QuestStory.DisplayBattleCheck", gameObject);
			MessageManager.Instance.RemoveListener("QuestStory.DisplayStories", gameObject);
		}
		
		private void OnMessageEvent (Message msg, Page page)
		{
			// Throws unless the value parses as a boolean.
			bool op = bool.Parse (msg.MessageValue);
			if (op == true)
			{
				DisplayMarquee (page);
			}
			else
			{
				// Hiding the supporter list, battle check or stories sends no update and leaves
				// the current text.
				if (page == Page.Mission)
				{
					DisplayMarquee (Page.Map);
				}
			}
			
		}
		
		protected virtual void DisplayMarquee (Page page)
		{
			string content = string.Empty;
			
			switch (page)
			{
			case Page.StoriesList:
				content = Localization.instance.Get ("marquee_story");
				break;
			case Page.Map:	
				content	= Localization.instance.Get ("marquee_stage");
				break;
			case Page.Mission:
				content = Localization.instance.Get ("marquee_mission");
				break;
			case Page.Supporter:
				content = Localization.instance.Get ("marquee_select_support");
				break;
			case Page.BattleCheck:
				content = Localization.instance.Get ("marquee_ready_battle");
				break;
			// Every defined page has a case, so this branch is reached only by values cast from
			// outside the enum.
			default:
				content = "Please Check Mrquee " + page;
				break;
			}
			
			view.DisplayMarquee (content);
		}
	}
}
