/*
 * Drives a tap-to-advance story dialog. It listens for the dialog-finished and show-scenario
 * messages, and it speeds up game time while the dialog is held down. A click either forces the
 * running dialog to finish or asks for the next scenario. The isDialogFinished flag, shared by the
 * finish handler and OnClick, decides which of those two messages a click sends.
 */
using UnityEngine;

public class DialogController : MessageBehaviour
{
	public UISprite endSymbol;

	public bool ignorePress = false;

	private bool isDialogFinished = false;

	protected override void OnAwake()
	{
		Messenger.RegisterListener (new Listener ("QuestStory.DialogFinished", gameObject, "dialogFinishedHandler"));
		Messenger.RegisterListener (new Listener ("QuestStory.ShowScenario", gameObject, "enableComponent"));
	}

	void OnDestroy()
	{
		// Resets the time scale so that a press still held when this object is destroyed does not
		// leave the game running at 100x.
		Time.timeScale = 1.0f;

		Messenger.RemoveListener ("QuestStory.DialogFinished", gameObject);
		Messenger.RemoveListener ("QuestStory.ShowScenario", gameObject);
	}

	public void initDialogStatus()
	{
		endSymbol.enabled = false;
		isDialogFinished = false;
	}

	void enableComponent(Message m)
	{
		// An empty value leaves the collider unchanged. Any other value must parse as a bool, or
		// bool.Parse throws.
		if (m.MessageValue == string.Empty)
			return;

		bool isEnabled = bool.Parse (m.MessageValue);
		GetComponent<Collider> ().enabled = isEnabled;
	}

	void dialogFinishedHandler(Message m)
	{
		endSymbol.enabled = true;
		isDialogFinished = true;
	}

	void OnPress(bool isPressed)
	{
		if (ignorePress)
			return;

		if (isPressed) {
			Time.timeScale = 100.0f;
		}
		else {
			Time.timeScale = 1.0f;
		}
	}

	void OnClick()
	{
		if (!isDialogFinished) {
			Messenger.SendToListeners(new Message("QuestStory.ForceDialogToFinish", string.Empty));
			// Set here so that the next click sends PlayScenario, even before the DialogFinished
			// message arrives.
			isDialogFinished = true;
		}
		else {
			Messenger.SendToListeners(new Message("QuestStory.PlayScenario", string.Empty));
		}
	}
}
