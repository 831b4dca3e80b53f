/*
 * Reads, by reflection, the payload member named by maxValueFieldName into maxValueField for
 * current/max subclasses.
 */
using UnityEngine;

public abstract class DataItemGUICurMaxValue : DataItemGUIBase {
	[HideInInspector]
	public string maxValueFieldName;
	protected object maxValueField;

	protected virtual void SetMaxValueField(ObjectMessage objMsg){
		if(objMsg.obj != null){
			System.Type type = objMsg.obj.GetType();
			if(type.GetField(maxValueFieldName) != null){
				maxValueField = type.GetField(maxValueFieldName).GetValue(objMsg.obj);
			}
			// A matching property overrides a matching field; with neither, maxValueField keeps
			// its earlier value.
			if(type.GetProperty(maxValueFieldName) != null){
				maxValueField = type.GetProperty(maxValueFieldName).GetValue(objMsg.obj, null);
			}
		}
		else{
			return;
		}
	}
}
