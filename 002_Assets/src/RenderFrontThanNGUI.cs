/*
 * On Start, sets _RenderQueue on the material of this object and of each direct child, but not on
 * deeper descendants.
 */
using UnityEngine;

public class RenderFrontThanNGUI : MonoBehaviour {
	[SerializeField]
		private int _RenderQueue = 4000;
	
	// Use this for initialization
	void Start() {
		renderer.material.renderQueue = _RenderQueue;
		
		var root = transform;
		for(int i=0;i<root.childCount;i++) {
			root.GetChild(i).gameObject.renderer.material.renderQueue = _RenderQueue;
		}
	}
}
