/*
 * Story position ids shared by the mission start and scenario parameters.
 */
namespace Velnelix.RequestParameter.QuestStory
{
    public class ParamQuestStoryBase
    {
        public int story_id;
        public int area_id;
        public int stage_id;
        public int mission_id;
    }
}
