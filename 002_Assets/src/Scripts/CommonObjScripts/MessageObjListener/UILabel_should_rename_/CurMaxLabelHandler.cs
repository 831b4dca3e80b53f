/*
 * Writes a current/max pair from an object message into the sibling UILabel, switching to the MAX
 * format once the current value reaches the max.
 */
using UnityEngine;

public class CurMaxLabelHandler : MessageOptionListener {
	protected UILabel uiLabel;
	public string normalFormattedStr = "{0}/{1}";
	public string maxFormattedStr = "[FF0000]MAX[-]/{1}";

	protected override void OnAwake(){
		base.OnAwake();
		this.uiLabel = GetComponent<UILabel>();
	}

	protected override void onReceiveMsg(Message msg){
		if(msg is ObjectMessage){
			if(uiLabel != null){
				ObjectMessage objMsg = (ObjectMessage)msg;
				DataCurMaxValue obj = (DataCurMaxValue)objMsg.obj;
				string formattedStr = normalFormattedStr;
				// At cur 10 and max 10 the label reads [FF0000]MAX[-]/10; at 4 and 10 it reads
				// 4/10.
				if(obj.curValue >= obj.maxValue){
					formattedStr = maxFormattedStr;
				}
				uiLabel.text = string.Format(formattedStr, obj.curValue, obj.maxValue);
			}
		}
	}
	public class DataCurMaxValue{
		public int curValue;
		public int maxValue;
	}
}
