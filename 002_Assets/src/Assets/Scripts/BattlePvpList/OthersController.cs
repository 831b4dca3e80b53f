/*
 * The back button returns to the PvP entrance scene with the leave animation.
 */
using UnityEngine;

namespace BattlePvpHonorList {
	public class OthersController : MonoBehaviour {
		public OthersView view;

		void Start() {
			view.btnBackEventListener.onClick += OnClickBack;
		}

		void OnClickBack(GameObject gameObj) {
			MessageManager.Send("Scene.ChangeWithLeaveAnimation", "sc_battle_pvp_entrance");
		}
	}
}
