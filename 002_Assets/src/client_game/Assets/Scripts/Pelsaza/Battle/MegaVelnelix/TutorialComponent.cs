/*
 * Deactivates and destroys its own object on wake once the tutorial is finished.
 */
using UnityEngine;

public class TutorialComponent : MonoBehaviour 
{
	void Awake() {
		if (VELNELIX.GAME.isFinishedTutorial) {
			gameObject.SetActive(false);
			GameObject.Destroy(gameObject);
		}
	}
}
