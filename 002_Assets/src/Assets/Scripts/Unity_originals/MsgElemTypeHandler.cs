using UnityEngine;

//
// MsgElemTypeHandler
//
// MessageOptionBaseHandlerから派生した属性ハンドラのベースとなるクラス
//
public class MsgElemTypeHandler : MessageOptionBaseHandler
{
	//=========================================================================
	#region public variables

    // the Unit's element type
    [HideInInspector]
    public Constants.ElementType elementType;

	#endregion
}
