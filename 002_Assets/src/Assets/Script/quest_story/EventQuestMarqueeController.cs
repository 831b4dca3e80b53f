/*
 * Subclass of QuestStoryMarqueeController whose three overrides each only call the base method, so
 * listener registration, listener removal and showing a page's marquee behave as in the parent.
 */
using Page = QuestStoryNavigationManager.QuestPage;

namespace QuestStory
{
	public class EventQuestMarqueeController : QuestStoryMarqueeController
	{
		protected override void InitRegisterListener ()
		{
			base.InitRegisterListener ();
		}

		protected override void RemoveRegisterListener ()
		{
			base.RemoveRegisterListener ();
		}

		protected override void DisplayMarquee (Page page)
		{
			base.DisplayMarquee (page);
		}
	}
}
