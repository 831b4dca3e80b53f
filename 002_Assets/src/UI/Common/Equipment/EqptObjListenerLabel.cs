/*
 * Sets the label to the message field value as text, or empty when the object or value is null.
 */
using UnityEngine;

public class EqptObjListenerLabel : EqptObjListener
{
	
	protected override void SetGUI( ObjectMessage objMsg )
	{
		string str = string.Empty;
		if( objMsg.obj != null ) {
			SetUsingFieldValue( objMsg );
			if( fieldValue != null ) {
				str = fieldValue.ToString();
			}
		}
		UITools.setLabelText( this.gameObject, str );
	}
	
	
}
