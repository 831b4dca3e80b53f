/*
 * Holds the blocker click listener that the controller hooks in Start.
 */
using UnityEngine;

namespace BattlePvpResult
{
	public class UIView : MonoBehaviour
	{
		public UIEventListener screenBlockerEventListener;
	}
}
