using UnityEngine;

namespace Pelsaza.Battle {
	/// <summary>
	/// Start and Update are empty; this component does nothing.
	/// </summary>
	public class BattleSceneController : MonoBehaviour {
	
		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}
	}
}
