/*
 * Inspector reference to the honor list scene's back button listener.
 */
using UnityEngine;

namespace BattlePvpHonorList {
	public class OthersView : MonoBehaviour {
		public UIEventListener btnBackEventListener;
	}
}
