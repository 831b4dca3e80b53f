/*
 * Mission start choices added to the story position: party slot, supporter and event quest id.
 */
using Velnelix.ServerResponse;

namespace Velnelix.RequestParameter.QuestStory
{
    public class ParamMissionStart : ParamQuestStoryBase
    {
        public int party_slot;
        public DataSupporters.Supporter supporter;
        public string event_quest_id;
    }
}
