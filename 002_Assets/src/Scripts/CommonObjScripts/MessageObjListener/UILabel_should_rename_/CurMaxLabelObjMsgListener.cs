/*
 * Formats an object message's current/max pair into the required UILabel; other message types are
 * ignored.
 */
using UnityEngine;

[RequireComponent (typeof (UILabel))]
public class CurMaxLabelObjMsgListener : MessageOptionListener {
	protected UILabel uiLabel;
	public string formattedStr = "{0}/{1}";

	protected override void OnAwake(){
		base.OnAwake();
		this.uiLabel = GetComponent<UILabel>();
	}

	protected override void onReceiveMsg(Message msg){
		if(msg is ObjectMessage){
			if(uiLabel != null){
				ObjectMessage objMsg = (ObjectMessage)msg;
				// This is this class's own nested type, not CurMaxLabelHandler's, so a payload of
				// that other type fails this cast.
				DataCurMaxValue obj = (DataCurMaxValue)objMsg.obj;
				string label = string.Format(formattedStr, obj.curValue, obj.maxValue);
				uiLabel.text = label;
			}
		}
	}
	public class DataCurMaxValue{
		public int curValue;
		public int maxValue;
	}
}
