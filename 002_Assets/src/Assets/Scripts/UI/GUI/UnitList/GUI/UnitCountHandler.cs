/*
 * Shows or hides this game object when a "UnitList.SetUnitCountActive" message arrives, parsing
 * its value as a boolean; the listener is registered on awake and removed on destroy.
 */
using UnityEngine;

public class UnitCountHandler : MessageBehaviour
{
	
	protected override void OnAwake ()
	{
		MessageManager.Instance.RegisterListener(new Listener("UnitList.SetUnitCountActive", gameObject, HdrSetUnitCountActive));
	}

	protected virtual void OnDestroy ()
	{
		MessageManager.Instance.RemoveListener("UnitList.SetUnitCountActive", gameObject);
	}

	protected virtual void HdrSetUnitCountActive(Message msg)
	{
		bool value = bool.Parse(msg.MessageValue);
		gameObject.SetActive(value);		
	}
}
