/*
 * Each time its message arrives, spawns a button under this object: the change prefab when the
 * message carries an object, the equip prefab when it carries null. The new button's
 * ButtonMessageHandler gets a list event chosen by eqptType. The listener is registered in OnAwake
 * and removed in OnDestroy.
 */
using UnityEngine;

public class EqptObjListenerButton : MessageOptionBaseHandler
{
	public	GameObject	prefabBtnEquip;
	public	GameObject	prefabBtnChange;
	
	public	enum	EnumEqptType
	{
		Weapon,
		Armor,
		Accessory,
	}
	public	EnumEqptType	eqptType;
	
	private	MessageRegisterHelper	msgRegHelper;
	
	
	protected override void OnAwake()
	{
		base.OnAwake();
		
		msgRegHelper = new MessageRegisterHelper( Messenger );
		msgRegHelper.register( new Listener( messageName, gameObject, "msgHandler" ) );
	}
	
	protected virtual void OnDestroy()
	{
		msgRegHelper.unregisterAll();
	}
	
	private	void	msgHandler( ObjectMessage objMsg )
	{
		GameObject prefab = ( objMsg.obj != null ) ? prefabBtnChange : prefabBtnEquip;
		
		GameObject obj = UITools.createPrefab( prefab, this.transform );
		if( obj != null ) {
			ButtonMessageHandler control = obj.GetComponent<ButtonMessageHandler>();
			if( control != null ) {
				string eventName = string.Empty;
				switch( eqptType ) {
				case EnumEqptType.Weapon:
					eventName = "Equipment.ShowWeaponList";
					break;
				case EnumEqptType.Armor:
					eventName = "Equipment.ShowArmorList";
					break;
				case EnumEqptType.Accessory:
					eventName = "Equipment.ShowAccessoryList";
					break;
				}
				// An eqptType outside the three cases leaves the button's message name empty.
				control.messageName = eventName;
			}
		}
	}
	
}
