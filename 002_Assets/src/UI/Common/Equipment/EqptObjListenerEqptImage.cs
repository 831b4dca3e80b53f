/*
 * Shows an equipment image from a message. A null object switches the handler to its empty image;
 * otherwise the field value is read as an equipment code and a coroutine loads its image.
 */
using UnityEngine;

public class EqptObjListenerEqptImage : EqptObjListener
{
	private EqptImageHandler eqptImageHandler;
	
	
	protected override void OnAwake()
	{
		base.OnAwake();
		
		eqptImageHandler = GetComponent<EqptImageHandler>();
	}
	
	protected override void SetGUI( ObjectMessage objMsg )
	{
		SetUsingFieldValue( objMsg );
		if( objMsg.obj == null ) {
			displayImage( false );
		} else {
			displayImage( true );
			string eqpt_code = ( string )fieldValue;
			if( eqptImageHandler != null ) {
				StartCoroutine( eqptImageHandler.setImage( eqpt_code ) );
			}
		}
	}
	
	protected virtual void displayImage( bool display )
	{
		if( !display ) {
			eqptImageHandler.setEmptyImage();
		}
	}
	
}
