/*
 * Sets a unit icon from one member of an object carried in a message. While enabled it listens
 * under messageName and reads the field or property named fieldName from the message object by
 * reflection. It then passes that value's string form to setUnitIcon as the unit id.
 * ObjectFieldTools holds the reflection lookup as a static helper.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitIconObjFieldMsgListener : UnitIconHandler {
	[HideInInspector]
	public string messageName = string.Empty;
	[HideInInspector]
	public string objectName = string.Empty;
	[HideInInspector]
	public string fieldName = string.Empty;
	
	protected ObjectFieldParser objFieldParser;
	
	protected override void OnEnable()
	{
		base.OnEnable();
		MessageManager.Instance.RegisterListener(new Listener(messageName, gameObject, "msgHandler"));
		
		Dictionary<string, System.Type> classDict = new Dictionary<string, System.Type>(){
			{"EqptBase", typeof(DataEquipmentBase.EqptBase)}
		};
		
		objFieldParser = new ObjectFieldParser(classDict);
	}
	
	protected override void OnDisable()
	{
		if (MessageManager.Instance != null){
			MessageManager.Instance.RemoveListener(messageName, gameObject);
		}
		base.OnDisable();
	}
	
	private void msgHandler(ObjectMessage objMsg){
		if (objMsg.MessageName == messageName){
			onReceiveMsg(objMsg);
		}
	}

	/// <summary>
	/// A missing member or a null object leaves the icon unchanged, and the level argument keeps
	/// its default.
	/// </summary>
	protected virtual void onReceiveMsg(ObjectMessage objMsg){
		object value = ObjectFieldTools.getUsingFieldValue(objMsg, fieldName);
		if (value != null) {
			StartCoroutine(setUnitIcon(value.ToString()));
		}
	}
}

public class ObjectFieldTools{
	/// <summary>
	/// Looks up public members by name. When both a field and a property have the name, the
	/// property's value wins because it is read second. Returns null when the object is null or
	/// neither member exists.
	/// </summary>
	public static object getUsingFieldValue(ObjectMessage objMsg, string fieldName){
		object fieldValue = null;

		if (objMsg.obj != null) {
			System.Type objType = objMsg.obj.GetType();
			if (objType.GetField(fieldName) != null)
				fieldValue = objType.GetField(fieldName).GetValue(objMsg.obj);
			if (objType.GetProperty(fieldName) != null)
				fieldValue = objType.GetProperty(fieldName).GetValue(objMsg.obj, null);
		}
		return fieldValue;
	}

}
