/*
 * Runs in the editor as well as in play mode. Every frame it copies rootAnchor's world x and/or y
 * onto this object and forces z to 0.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NEDUIAnchor : MonoBehaviour {
	
	public GameObject rootAnchor;
	public bool rootX = true;
	public bool rootY = true;
	
	// Update is called once per frame
	void Update () {
		if(rootAnchor == null){
			return;
		}
		float pX = rootAnchor.transform.position.x;
		float pY = rootAnchor.transform.position.y;
		// An axis that is not tied to the root keeps this object's own current value.
		if(!rootX){
			pX = gameObject.transform.position.x;
		}
		if(!rootY){
			pY = gameObject.transform.position.y;
		}
		gameObject.transform.position = new Vector3(pX, pY, 0);
	}
}
