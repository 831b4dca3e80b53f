/*
 * A position tween that restarts from its start and plays forward when a message arrives with both
 * the configured name and the configured value.
 */
using UnityEngine;
using System.Collections;

public class TweenPosMsgOption : TweenPosition
{
	public string messageName = string.Empty;
	public string messageValue = string.Empty;
	
	void Awake()
	{
		MessageManager.Instance.RegisterListener(new Listener(messageName, this.gameObject, "msgHandler"));
	}
	
	protected virtual void Disable()
	{
		MessageManager.Instance.RemoveListener(messageName, this.gameObject);
	}
	
	private void msgHandler(Message msg)
	{
		// Both must match; for example, with messageValue "open", a message whose value is "close"
		// is ignored.
		if (msg.MessageName == messageName && msg.MessageValue == messageValue)
		{
			onReceiveMsg(msg);
		}
	}
	
	
	
	private void onReceiveMsg(Message msg)
	{
		StartCoroutine(playTween(msg));
	}
	
	private IEnumerator playTween(Message msg)
	{
		Reset();
		
		PlayForward();
		
			
		yield return new WaitForSeconds(this.duration);
	}
}
