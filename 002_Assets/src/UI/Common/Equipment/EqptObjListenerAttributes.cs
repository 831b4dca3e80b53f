/*
 * Fills a label with the stat bonuses of an equipment record carried by a message; for example,
 * attack 5 and speed 2 give "ATK +5, SPD +2". A null message object clears the label. Otherwise,
 * SetUsingFieldValue loads fieldValue, which is cast to an equipment record, and each bonus above
 * zero is appended in a fixed order.
 */
using UnityEngine;

public class EqptObjListenerAttributes : EqptObjListener
{
	
	
	protected override void SetGUI( ObjectMessage objMsg )
	{
		if( objMsg.obj == null ) {
			UITools.setLabelText( this.gameObject, string.Empty );
			return;
		}
		SetUsingFieldValue( objMsg );
		
		string str = string.Empty;
		
		DataEquipmentBase.EqptDataBase eqpt = (DataEquipmentBase.EqptDataBase)fieldValue;
		if( eqpt != null ) {
			DataEquipmentBase.EqptDataContentBase data = eqpt.equipment_me;
			if( data != null ) {
				if( data.attack_up > 0 ) {
					str = appendAttrStr( str, "ATK +" + data.attack_up.ToString() );
				}
				if( data.defense_up > 0 ) {
					str = appendAttrStr( str, "DEF +" + data.defense_up.ToString() );
				}
				if( data.hp_max_up > 0 ) {
					str = appendAttrStr( str, "MAX HP +" + data.hp_max_up.ToString() );
				}
				if( data.speed_up > 0 ) {
					str = appendAttrStr( str, "SPD +" + data.speed_up.ToString() );
				}
			}
		}
		UITools.setLabelText( this.gameObject, str );
	}
	
	private string appendAttrStr( string org, string newAttr )
	{
		// The separator is added only when text already exists, so the first bonus has no leading
		// comma.
		if( org != string.Empty ) org += ", ";
		org += newAttr;
		return org;
	}
	
}
