/*
 * Moves this object in or out of view in response to one user message. The static senders pass the
 * given id to SendUserMessage with "ScreenIn" or "ScreenOut" as param1. MsgProc, on receiving that
 * message, sets the local position to the origin or to a far x offset.
 */
using UnityEngine;

//---------------------------------------
// Show/Hideの切り換え.
//---------------------------------------
public class ScreenInOutController : UserMessageHandler
{
	// Message
	private const string MESSAGE_SCREEN_IN_OUT = "User.UserMessage.ScreenInOut";
	// Message.param1 
	private const string PARAM1_SCREEN_IN = "ScreenIn";
	private const string PARAM1_SCREEN_OUT = "ScreenOut";

	private static Vector3 POSITION_SCREEN_IN = new Vector3(0f, 0f, 0f);
	/// <summary>
	/// Hiding moves the object a billion units along x; it stays active.
	/// </summary>
	private static Vector3 POSITION_SCREEN_OUT = new Vector3(1000000000f, 0f, 0f);

	protected override void MsgProc(string id, string message, object param1, object param2)
	{
		Debug.Log ("@@@@ ScreenInOutController.MsgProc()");

		if (message == MESSAGE_SCREEN_IN_OUT)
		{
			string inOutOrder = param1 as string;
			// A null or non-string param1 is ignored, as is any other string.
			if (inOutOrder != null)
			{
				if (inOutOrder == PARAM1_SCREEN_IN)
				{
					this.gameObject.transform.localPosition = POSITION_SCREEN_IN;
				}
				else if (inOutOrder == PARAM1_SCREEN_OUT)
				{
					this.gameObject.transform.localPosition = POSITION_SCREEN_OUT;
				}
			}
		}
	}

	public static void SendScreenInMessage(string id)
	{
		UserMessageHandler.SendUserMessage (id, MESSAGE_SCREEN_IN_OUT, PARAM1_SCREEN_IN, null);
	}

	public static void SendScreenOutMessage(string id)
	{
		UserMessageHandler.SendUserMessage (id, MESSAGE_SCREEN_IN_OUT, PARAM1_SCREEN_OUT, null);
	}
}
