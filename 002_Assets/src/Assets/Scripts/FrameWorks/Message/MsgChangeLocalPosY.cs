/*
 * On each messageName message, sets this transform's local y to newY and keeps local x and z; the
 * message contents are ignored.
 */
using UnityEngine;

public class MsgChangeLocalPosY : MessageOptionListener {
	
	public float newY = 0;

	protected override void OnAwake ()
	{
		base.OnAwake();
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy();
	}

	protected override void onReceiveMsg (Message msg)
	{
		changeLocalPosY();
	}
	
	protected virtual void changeLocalPosY()
	{
		Vector3 pos = transform.localPosition;
		pos.y = newY;
		transform.localPosition = pos;
	}
}
