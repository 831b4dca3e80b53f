/*
 * Inspector references to the back and honor list button listeners.
 */
using UnityEngine;

namespace BattlePvpEntrance {
	public class OthersView : MonoBehaviour {
		public UIEventListener btnBackEventListener;
		public UIEventListener btnHonorListEventListener;
	}
}
