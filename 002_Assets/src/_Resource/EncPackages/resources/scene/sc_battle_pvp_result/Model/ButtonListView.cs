/*
 * Holds the event listeners for the result screen's retry and leave buttons.
 */
using UnityEngine;
using BattlePvpResult;

namespace BattlePvpResult
{
	public class ButtonListView : MonoBehaviour
	{
		public UIEventListener btnTryAgainEventListener;

		public UIEventListener btnLeaveEventListener;
	}
}
