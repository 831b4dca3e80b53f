/*
 * Turns a tap on the result screen's blocker into a broadcast skip request, and listens for result
 * state changes while this object exists.
 */
using UnityEngine;

namespace BattlePvpResult
{
	public class UIController : MonoBehaviour
	{
		public UIView view = null;

		private void Awake()
		{
			// Registration is keyed on this game object, so the matching removal in OnDestroy
			// releases it.
			MessageManager.Register("BattlePvpResult.StateChanged", gameObject, HdrOnStateChanged);
		}

		private void OnDestroy()
		{
			MessageManager.Remove("BattlePvpResult.StateChanged", gameObject);
		}

		private void Start()
		{
			InitView();
		}

		private void InitView()
		{
			view.screenBlockerEventListener.onClick = OnClickScreenBlocker;
		}
#region Event Handling
		private void OnClickScreenBlocker(GameObject gameObj)
		{				
			// The message carries an empty value; only its name signals the skip.
			MessageManager.Instance.SendToListeners(new Message("BattlePvpResult.Skip", string.Empty), null);
		}
#endregion

		private void HdrOnStateChanged(Message msg)
		{
			if(msg.MessageValue == BattlePvpResultManager.State.MemberInfo.ToString())
			{
			}
		}
	}
}
