/*
 * Turns a click on this object into a tap message whose name depends on mode, so one component can
 * serve the summon, evolution, power-up and tutorial screens. The required BoxCollider is what the
 * click lands on.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class TapScreenSender : MessageBehaviour {
	public Mode mode = Mode.Summon;
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	private void OnClick()
	{
		// Each message carries a null object, so listeners learn only that a tap happened.
		if (mode == Mode.Summon) {
			Messenger.SendToListeners(new ObjectMessage("Summon.Tap", null), null);
		}
		else if (mode == Mode.Evo) {
			Messenger.SendToListeners(new ObjectMessage("Evolution.ResultTap", null), null);
		}
		else if (mode == Mode.PowerUp) {
			Messenger.SendToListeners(new ObjectMessage("UnitPowerUp.Tap", null), null);
		}
		else if (mode == Mode.Tutorial) {
			Messenger.SendToListeners(new ObjectMessage("BattleQuest.TutorialTap", null), null);
		}
	}

	public enum Mode
	{
		Summon = 0,
		Evo,
		PowerUp,
        Tutorial,
	}
}
