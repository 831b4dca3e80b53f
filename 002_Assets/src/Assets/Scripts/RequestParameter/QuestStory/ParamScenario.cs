/*
 * Story position plus the scenario timing to request.
 */
namespace Velnelix.RequestParameter.QuestStory
{
    public class ParamScenario : ParamQuestStoryBase
    {
        public string scenario_timing;
    }
}
