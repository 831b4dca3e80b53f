/*
 * Skips a PvP battle: reactivates daemons, then requests the result scene.
 */
using UnityEngine;

namespace Pelsaza.Battle
{
	public class ButtonPVPSkipBattle : MonoBehaviour
	{
		void OnClick()
		{
            DaemonManager.SetAllDaemonsActive(true);
			MessageManager.Instance.SendToListeners(new Message("Scene.Change", "sc_battle_pvp_result"), null);
		}
	}
}
