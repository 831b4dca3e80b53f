/*
 * Wires the back and honor list buttons in Start. Back goes to the top scene and honor list goes
 * to the PvP honor list scene, both with the leave animation.
 */
using UnityEngine;

namespace BattlePvpEntrance {
	public class OthersController : MonoBehaviour {
		public OthersView view;

		void Start() {
			view.btnBackEventListener.onClick += OnClickBack;
			view.btnHonorListEventListener.onClick += OnClickHonorList;
		}

		void OnClickBack(GameObject gameObj) {
			MessageManager.Send("Scene.ChangeWithLeaveAnimation", "sc_top");
		}

		void OnClickHonorList(GameObject gameObj) {
			MessageManager.Send("Scene.ChangeWithLeaveAnimation", "sc_battle_pvp_honor_list");
		}
	}
}
