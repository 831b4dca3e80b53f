/// <summary>
/// On click, broadcasts the stage given to setupButtonStage as three messages: the stage itself for
/// the mission list, its name, and its combo list. setupButtonStage must run before any click.
/// </summary>
public class ButtonStageHandler : MessageBehaviour {
    private Velnelix.ServerResponse.DataQuestStory.Stage dataStage;

    public void setupButtonStage(Velnelix.ServerResponse.DataQuestStory.Stage dStage) {
        this.dataStage = dStage;
    }

    void OnClick() {
        Messenger.SendToListeners(new ObjectMessage("QuestStory.GenerateMissionList", this.dataStage));
        Messenger.SendToListeners(new Message("QuestStory.UpdateStageName", this.dataStage.name));
        Messenger.SendToListeners(new ObjectMessage("QuestStory.GenerateComboList", this.dataStage.combos));
    }
}
