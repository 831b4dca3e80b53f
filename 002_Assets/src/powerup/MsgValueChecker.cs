/*
 * Accepts a message whose name equals messageName and, when checkValue is on, whose value exactly
 * equals messageValue with case counted; a null message is rejected.
 */
using UnityEngine;

// メッセージの内容をチェックして、処理を引き受けるかどうか判定する
public abstract class MsgValueChecker : MessageObjectListener
{
    [HideInInspector]
    public bool checkValue = false;

    protected override bool checkMessage( Message msg )
    {
		if (msg == null || msg.MessageName != messageName) {
			return false;
		}
		if (checkValue == false) {
			return true;
		}
		if (msg.MessageValue == messageValue) {
			return true;
		}
        return false;
    }
}
