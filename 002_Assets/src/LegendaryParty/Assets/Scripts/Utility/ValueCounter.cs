/*
 * Base for a value that is recomputed over time, such as a bar that refills. Its message carries a
 * DataMemberMe.Item, from which it reads the count-start time in the field named by
 * fieldNameOfCountAt. The subclass supplies the maximum and current values, and they are shown.
 * While the value is below the maximum, a timer wakes at each tick boundary to recompute it.
 */
using UnityEngine;
using System;
using System.Collections;

public abstract class ValueCounter : MessageOptionBaseHandler {
	public int tickSeconds = 300; // = 5分
	public int addValue = 1;
	public string fieldNameOfCountAt;
	public string fieldNameOfMaxValue;
	
	private int currentValue;
	private string valueCountAt;
	private int maxValue;

	protected override void OnAwake ()
	{
		Messenger.RegisterListener(new Listener(this.messageName, this.gameObject, "setSliderValueFromDataObject"));
	}
	
	void setSliderValueFromDataObject(ObjectMessage m){
		if (m.obj.GetType () != typeof(DataMemberMe.Item)) {
			return;				
		}
		
		DataMemberMe.Item objData = ( DataMemberMe.Item ) m.obj;
		System.Type type = objData.GetType();
		
		// Reflection reads the public field named in fieldNameOfCountAt, and its text must be a
		// date that DateTime.Parse accepts.
		valueCountAt = type.GetField( fieldNameOfCountAt ).GetValue( objData ).ToString();
		maxValue = getMaxValue(objData);
		
		//現在値を計算する
		currentValue = getCurrentValue (valueCountAt, maxValue);
		
		//データを反映させる
		setValue (currentValue, maxValue);
		
		//現在値が最大値未満であれば、タイマーを起動する。
		if (currentValue < maxValue) {
			// Stopping first keeps a new message from leaving a second timer running.
			StopAllCoroutines ();
			StartCoroutine ("valueRecoverTimer");
		}
	}
	
	protected abstract int getMaxValue (DataMemberMe.Item data);
	
	protected abstract int getCurrentValue(string countAt, int maxValue);

	protected abstract void setValue(float currentValue, float maxValue);

	IEnumerator valueRecoverTimer() {
		//残り時間（秒）を計算する
		DateTime st_time = DateTime.Parse(valueCountAt);
		DateTime now = DateTime.Now;
		
		long tick = now.Ticks - st_time.Ticks;
		TimeSpan timeSpan = new TimeSpan(tick);
		
		//まずは時刻合わせによって小数点秒の誤差を取る
		int remaindSeconds = (int) ( tickSeconds - (timeSpan.TotalSeconds % tickSeconds) );
		yield return new WaitForSeconds(remaindSeconds);
		
		currentValue = getCurrentValue (valueCountAt, maxValue);
		
		setValue (currentValue, maxValue);
		
		//現在値が最大値未満であれば、タイマーを起動する。
		if (currentValue < maxValue) {
			// Starts a fresh timer by name, which the StopAllCoroutines call above can also stop.
			StartCoroutine ("valueRecoverTimer");
		}
	}

}
