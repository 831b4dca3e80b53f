/*
 * Click handler for the opening story dialog that talks to other scripts only through Messenger. A
 * click while the current line is still running broadcasts QuestStory.ForceDialogToFinish, and the
 * next click broadcasts QuestStory.PlayScenario; QuestStory.DialogFinished and initDialogStatus
 * set or reset the flag that decides between them, and QuestStory.ShowScenario switches the
 * collider.
 */
using UnityEngine;

public class OpeningDialogController : MessageBehaviour
{
    private bool isDialogFinished = false;

    protected override void OnAwake()
    {
        Messenger.RegisterListener(new Listener("QuestStory.DialogFinished", gameObject, "dialogFinishedHandler"));
        Messenger.RegisterListener(new Listener("QuestStory.ShowScenario", gameObject, "enableComponent"));
    }

    void OnDestroy()
    {
        Time.timeScale = 1.0f;

        Messenger.RemoveListener("QuestStory.DialogFinished", gameObject);
        Messenger.RemoveListener("QuestStory.ShowScenario", gameObject);
    }

    public void initDialogStatus()
    {
        isDialogFinished = false;
    }

    private void enableComponent(Message m)
    {
        // Empty values are ignored; any other value must parse as a boolean or bool.Parse throws.
        if (m.MessageValue == string.Empty) return;

        bool isEnabled = bool.Parse(m.MessageValue);

        gameObject.collider.enabled = isEnabled;
    }

    private void dialogFinishedHandler(Message m)
    {
        isDialogFinished = true;
    }

    void OnClick()
    {
        if (!isDialogFinished)
        {
            isDialogFinished = true;
            Messenger.SendToListeners(new Message("QuestStory.ForceDialogToFinish", string.Empty));
        }
        else
        {
            isDialogFinished = false;
            Messenger.SendToListeners(new Message("QuestStory.PlayScenario", string.Empty));
        }
    }
}
