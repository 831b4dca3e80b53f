/*
 * Listens for messageName only while its object is enabled, and calls Run when the message value
 * names this component's elementType with letter case ignored; subclasses put their action in Run.
 */
using UnityEngine;

//
// MsgElemTypeListener
//
// MsgElemTypeHandlerから派生したメッセージ属性ハンドラのベースとなるクラス
//
public class MsgElemTypeListener : MsgElemTypeHandler
{
    [HideInInspector]
    public string editorHeaderName = "Listen Message";

	//=========================================================================
	#region Unity methods

    protected virtual void OnEnable()
    {
        Messenger.RegisterListener( new Listener( messageName, gameObject, HdrReceiveMsg ) );
    }

    protected virtual void OnDisable()
    {
        Messenger.RemoveListener( messageName, gameObject );
    }

    protected virtual void HdrReceiveMsg(Message msg)
    {
		if (msg.MessageName != messageName) {
            return;
        }
		// Compares against the enum's name, so a value differing only in letter case still matches
		// and any other value is dropped.
		if (string.Compare (msg.MessageValue, elementType.ToString (), System.StringComparison.OrdinalIgnoreCase) != 0) {
            return;
        }
        Run( msg );
    }

	#endregion

    protected virtual void Run( Message msg )
    {
    }
}
