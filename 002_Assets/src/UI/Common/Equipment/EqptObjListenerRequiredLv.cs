/*
 * Labels the required level padded to width two (5 gives "Lv. 5"); clears the label unless the
 * object's type is exactly EqptBase.
 */
using UnityEngine;

public class EqptObjListenerRequiredLv : EqptObjListener
{
	
	
	protected override void SetGUI( ObjectMessage objMsg )
	{
		string str = string.Empty;
		if( objMsg.obj != null && objMsg.obj.GetType() == typeof( DataEquipmentBase.EqptBase ) ) {
			DataEquipmentBase.EqptBase data = ( DataEquipmentBase.EqptBase )objMsg.obj;
			str = string.Format( "Lv.{0}", data.getLevelRequirement().ToString().PadLeft(2, ' ') );
		}
		UITools.setLabelText( this.gameObject, str );
	}
}
