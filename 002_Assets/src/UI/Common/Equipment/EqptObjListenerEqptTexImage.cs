/*
 * Shows an equipment texture from a message: a null object hides the handler's object; otherwise
 * the object is shown and a coroutine loads the image for the equipment code in the field value.
 */
using UnityEngine;

public class EqptObjListenerEqptTexImage : EqptObjListener
{
	private EqptTexImageHandler eqptTexImageHandler;
	
	
	protected override void OnAwake()
	{
		base.OnAwake();
		
		eqptTexImageHandler = GetComponent<EqptTexImageHandler>();
	}
	
	protected override void SetGUI( ObjectMessage objMsg )
	{
		SetUsingFieldValue( objMsg );
		if( objMsg.obj == null ) {
			displayImage( false );
		} else {
			displayImage( true );
			string eqpt_code = ( string )fieldValue;
			if( eqptTexImageHandler != null ) {
				StartCoroutine( eqptTexImageHandler.setImage( eqpt_code ) );
			}
		}
	}
	
	private void displayImage( bool display )
	{
		if( eqptTexImageHandler != null ) {
			eqptTexImageHandler.gameObject.SetActive( display );
		}
		
	}
	
}
