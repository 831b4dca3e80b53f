/*
 * Hides the listed GameObjects while a power-up animation plays and shows them again when it
 * finishes. The init message is an empty hook. All three handlers are virtual so subclasses can
 * add to them.
 */
using UnityEngine;

public class PowerUpAnimationMessageHandler : MessageBehaviour {
	
	/// <summary>
	/// Null entries are skipped in both loops.
	/// </summary>
	public GameObject[] m_gameObjects;
	
	protected override void OnAwake(){
		Messenger.RegisterListener(new Listener("UnitPowerUp.InitPowerUpAnim", gameObject, "OnInitializeAnimation"));
		Messenger.RegisterListener(new Listener("UnitPowerUp.StartPowerUpAnim", gameObject, "OnStartAnimation"));
		Messenger.RegisterListener(new Listener("UnitPowerUp.PowerUpAnimFinished", gameObject, "OnFinishAnimation"));
	}
	
	private void OnDestroy(){
		// Removes the same three listeners OnAwake added.
		Messenger.RemoveListener("UnitPowerUp.InitPowerUpAnim", gameObject);
		Messenger.RemoveListener("UnitPowerUp.StartPowerUpAnim", gameObject);
		Messenger.RemoveListener("UnitPowerUp.PowerUpAnimFinished", gameObject);
	}
	
	/// <summary>
	/// Does nothing here. Subclasses may override it.
	/// </summary>
	protected virtual void OnInitializeAnimation(Message msg) { }
	
	protected virtual void OnStartAnimation(Message msg) {
		foreach (GameObject obj in m_gameObjects) {
			if (obj != null) {
				obj.SetActive(false);
			}
		}
	}
	
	protected virtual void OnFinishAnimation(Message msg) {
		foreach (GameObject obj in m_gameObjects) {
			if (obj != null) {
				obj.SetActive(true);
			}
		}
	}
}
