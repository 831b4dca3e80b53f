using UnityEngine;

public class GameObjActiveHandler : MonoBehaviour {
	
	public GameObject[] gameObjs;
	
	public bool active;
	
	public void Set() {
		foreach (GameObject gameObj in gameObjs) {
			if (gameObj != null) {
				gameObj.SetActive(active);
			}
		}
	}
}
