/*
 * Drives a unit icon from the message bus: while enabled it listens under messageName. An
 * ObjectMessage carrying a DataUnitBase starts setUnitIcon with that unit's id and level, while
 * plain messages go to an empty hook that subclasses override.
 */
using UnityEngine;

public class UnitIconMsgListener : UnitIconHandler {
	[HideInInspector]
	public string messageName = string.Empty;
	
	protected override void OnEnable()
	{
		base.OnEnable();
		registerListeners();
	}
	
	protected override void OnDisable()
	{
		unregisterLIsteners();
		base.OnDisable();
	}
	
	protected virtual void registerListeners(){
		MessageManager.Instance.RegisterListener(new Listener(messageName, gameObject, "msgUnitIconMsgListener"));
	}
	
	protected virtual void unregisterLIsteners(){
		if (MessageManager.Instance != null){
			MessageManager.Instance.RemoveListener(messageName, gameObject);
		}
	}
	
	/// <summary>
	/// Dispatches on the runtime message type because both overloads share a name; the MessageName
	/// check keeps only messages meant for this icon.
	/// </summary>
	private void msgUnitIconMsgListener(Message msg){
		if (msg.MessageName == messageName){
			if(msg is ObjectMessage){
				onReceiveMsg((ObjectMessage)msg);
			}else {
				onReceiveMsg(msg);
			}
		}
	}
	
	protected virtual void onReceiveMsg(ObjectMessage objMsg){
		DataUnitBase unit = (DataUnitBase)objMsg.obj;
	
		StartCoroutine(setUnitIcon(unit.unit_id, unit.unit_level.ToString()));
		
		UITools.setLayer(gameObject, gameObject.layer);
	}

	protected virtual void onReceiveMsg(Message msg){
		
	}
}
