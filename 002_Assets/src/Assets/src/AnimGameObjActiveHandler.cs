/*
 * Play calls Set on the linked GameObjActiveHandler, so that handler must be assigned.
 */
using UnityEngine;

public class AnimGameObjActiveHandler : MonoBehaviour {
	
	public int groupNo;
	
	public string groupDesc;
	
	public GameObjActiveHandler gameObjActiveHandler;

    public void Play() {
		gameObjActiveHandler.Set();
    }
}
