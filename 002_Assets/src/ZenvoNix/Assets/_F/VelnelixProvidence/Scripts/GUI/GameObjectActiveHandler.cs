/*
 * Sets a group of GameObjects active or inactive from a "true" or "false" message. A reverseActive
 * flag inverts the value, and an empty value can toggle each object instead.
 */
using UnityEngine;


public class GameObjectActiveHandler : MessageOptionBaseHandler {
	
	public bool ifSwitch;
	public GameObject[] gameObjs;
	public bool reverseActive;
	
	protected override void OnAwake(){
		Messenger.RegisterListener(new Listener(messageName, gameObject, "setGameObjectActive"));
	}
	
	void OnDestroy(){
		Messenger.RemoveListener(messageName, gameObject);
	}
	
	private void setGameObjectActive(Message m){
		// An empty value, or another message name, toggles each object's own activeSelf when
		// ifSwitch is on. Otherwise it does nothing.
		if (string.Empty.Equals(m.MessageValue) || m.MessageName != messageName) {
			if (ifSwitch) {
				foreach (GameObject _gameObj in gameObjs) {
					if (_gameObj!=null) {
						_gameObj.SetActive(!_gameObj.activeSelf);
					}
				}
			}
			return;
		}
		
		// For example, "false" with reverseActive set activates every listed object. Null entries
		// are skipped.
		bool value = bool.Parse(m.MessageValue);
		if (reverseActive) {
			value = !value;
		}
		
		foreach (GameObject _gameObj in gameObjs) {
			if (_gameObj!=null) {
				_gameObj.SetActive(value);
			}
		}
	}
}
