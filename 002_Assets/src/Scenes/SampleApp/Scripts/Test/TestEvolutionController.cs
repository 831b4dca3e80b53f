/*
 * Debug overlay: its button "1" broadcasts "Evolution.StartAnimPanel" with an empty value to every
 * listener, starting the evolution animation panel.
 */
using UnityEngine;

public class TestEvolutionController : MonoBehaviour {
	protected EvolutionController evolutionCtrl;

	void Start () {
		evolutionCtrl = GetComponent<EvolutionController>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI() {
		GUILayout.BeginArea(new Rect(100, 10, 400, 40));

		if (GUILayout.Button("1")) {
			MessageManager.Instance.SendToListeners(new Message("Evolution.StartAnimPanel", string.Empty), null);
		}

		GUILayout.EndArea();
	}
}
