/*
 * Drives one equipment row in a list. eventSetup receives a DataOneItem, records the equipment
 * type and member equipment id, fills the name, level, attributes, description and icon, creates
 * the action button for the layout, and sets the equipped state. After that the row listens for
 * equip, unequip and member-changed messages and reacts only when both type and id match its own.
 * Equipped hides the button and shows the equipped-character marker; unequipped does the reverse.
 * The button's message value carries "type;id" so a press identifies this row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OneItem : MessageBehaviour {
	public	UILabel		uiLabelName;
	public	UILabel		uiLabelLevelRequirement;
	public	UILabel		uiLabelDesc;
	public	UILabel		uiLabelAttr;
	
	public	UISprite	uiSpriteIcon;
	public	List<UIAtlas>	atlasList = new List<UIAtlas>();
	
	public	GameObject	button;
	public	GameObject	equippedChara;
	public	GameObject	bottom;
	
	public	GameObject	prefabBtnBuy;
	public	GameObject	prefabBtnSell;
	public	GameObject	prefabBtnEquip;
	
	public	enum	EnumLayoutType
	{
		None,
		Equipment,	// 装備画面
		Store,		// お店
		Selling,	// 売却
		
		Max
	}
	
	/// <summary>
	/// Payload of the member-changed message. eqptType and eqptId select the row; memberUnitId
	/// gives the new owner, with "0" meaning nobody.
	/// </summary>
	public class	MemberUnitIdChanged
	{
		public	CommTypes.EnumEqptType		eqptType;
		public	string						eqptId;
		public	string						memberUnitId;
	}
	
	/// <summary>
	/// Input to eventSetup. A null memberEqptBase makes the row's id "0", and an
	/// equppedMemberUnitId of "0" means nobody has the item equipped.
	/// </summary>
	public class	DataOneItem
	{
		public	DataEquipmentBase.EqptBase			eqptBase;
		public	DataMemberEqptAll.MemberEqptBase	memberEqptBase;
		public	EnumLayoutType						layoutType = EnumLayoutType.Equipment;
		public	string								equppedMemberUnitId = "0";
	}
	
	private CommTypes.EnumEqptType eqptType;

	[System.NonSerialized]
	private string _eqptId = string.Empty;
	public string eqptId
	{
		get
		{
			return _eqptId;
		}
		private set
		{
			_eqptId = value;
		}
			
	}

	private DataOneItem	dataOneItem;

	/// <summary>
	/// These are indexes into atlasList, so the inspector list must hold the weapon, armor and
	/// accessory atlases in that order.
	/// </summary>
	private const int ATLAS_WEAPON 		= 0;
	private const int ATLAS_ARMOR 		= 1;
	private const int ATLAS_ACCESSORY 	= 2;
	
	private const string TEXT_LEVEL_REQUIRED = "";
	
	
	/// <summary>
	/// Listeners are added at wake, so messages can reach the row before eventSetup has set its
	/// type and id.
	/// </summary>
	protected override void OnAwake()
	{
		registerListener();
	}
	
	void OnDestroy()
	{
		// Removes all three registrations by name so the messenger stops holding this object.
		unregisterListener();
	}
	
	private void registerListener()
	{
		Messenger.RegisterListener(	new Listener( "Equipment.Equiped", gameObject, "onEquiped" ) );
		Messenger.RegisterListener(	new Listener( "Equipment.UnEquiped", gameObject, "onUnEquiped" ) );
		Messenger.RegisterListener(	new Listener( "Equipment.MemberUnitIdChanged", gameObject, "onMemberUnitIdChanged" ) );
	}
	
	private void unregisterListener()
	{
		Messenger.RemoveListener(	"Equipment.Equiped", gameObject );
		Messenger.RemoveListener(	"Equipment.UnEquiped", gameObject );
		Messenger.RemoveListener(	"Equipment.MemberUnitIdChanged", gameObject );
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void onEquiped( ObjectMessage m )
	{
		// The payload must be a Hashtable with eqptType, eqptId and memberUnitId keys. eqptType is
		// parsed from its enum name, for example "Weapon"; a missing key or an unknown name
		// throws.
		Hashtable objMsg = ( Hashtable )m.obj;
		
		CommTypes.EnumEqptType	msgEqptType	= ( CommTypes.EnumEqptType )System.Enum.Parse( typeof( CommTypes.EnumEqptType ), objMsg[ "eqptType" ].ToString() );
		string	msgEqptId		= objMsg[ "eqptId" ].ToString();
		string	msgMemberUnitId	= objMsg[ "memberUnitId" ].ToString();
		
		// Only the row whose type and id both match changes state; every other row ignores the
		// broadcast.
		if( eqptType == msgEqptType && eqptId == msgEqptId ) {
			setActiveButton( false );
			setActiveEquippedChara( true );
			if( msgMemberUnitId != string.Empty ) {
			}
		}
	}
	
	private void onUnEquiped( ObjectMessage m )
	{
		Hashtable objMsg = ( Hashtable )m.obj;
		
		CommTypes.EnumEqptType	msgEqptType		= ( CommTypes.EnumEqptType )System.Enum.Parse( typeof( CommTypes.EnumEqptType ), objMsg[ "eqptType" ].ToString() );
		string	msgEqptId		= objMsg[ "eqptId" ].ToString();
		
		if( eqptType == msgEqptType && eqptId == msgEqptId ) {
			setActiveButton( true );
			setActiveEquippedChara( false );
		}
	}
	
	private void onMemberUnitIdChanged( ObjectMessage m )
	{
		// Unlike the equip messages, this payload is a typed MemberUnitIdChanged, and
		// setEquipStatus chooses equip or unequip from its memberUnitId.
		MemberUnitIdChanged data = ( MemberUnitIdChanged )m.obj;
		if( eqptType == data.eqptType && eqptId == data.eqptId ) {
			setEquipStatus( data.memberUnitId );
		}
	}
	
	/// <summary>
	/// Order matters here. eqptType and eqptId must be set before setUIs, because createButton
	/// builds the button's message value from them. The button must also exist before
	/// setEquipStatus shows or hides it.
	/// </summary>
	private void eventSetup( DataOneItem srcData )
	{
		dataOneItem							= srcData;
		eqptType							= srcData.eqptBase.eqptType;
		if( srcData.memberEqptBase != null ) {
			eqptId							= srcData.memberEqptBase.member_equipment_id;
		} else {
			eqptId							= "0";
		}
		
		setUIs( dataOneItem.eqptBase );
		setEquipStatus( dataOneItem.equppedMemberUnitId );
	}
	
	private void eventPlayAnim( string animName )
	{
		// Stopping first ends whatever clip is running, so the named clip starts fresh.
		animation.Stop();
		animation.Play( animName );
	}
	
	private void eventSetButtonMessageValue( string messageValue )
	{
		setButtonMessageValue( messageValue );
	}
	
	private void setUIs( DataEquipmentBase.EqptBase data )
	{
		UITools.setLabelText( uiLabelName, data.name );
		
		int requiredLevel = data.getLevelRequirement();
		// Zero or less means no requirement and clears the label. Otherwise the level is padded to
		// two characters; for example, 7 becomes " 7".
		if( requiredLevel > 0  ) {			
			UITools.setLabelText( uiLabelLevelRequirement, string.Format( "装備可能LV: {0}", requiredLevel.ToString().PadLeft(2, ' ') ) );
		} else {
			UITools.setLabelText( uiLabelLevelRequirement, string.Empty );
		}
		
		if( uiLabelAttr != null ) {
			// Only positive bonuses are listed, comma-separated, as in "DEF +3, MAX HP +20". A
			// record with no bonuses writes an empty string, and a null equipment_me leaves the
			// label untouched.
			if( data.data.equipment_me != null ) {
				string str = string.Empty;
				if( data.data.equipment_me.attack_up > 0 ) {
					str = "ATK +" + data.data.equipment_me.attack_up.ToString();
				}
				if( data.data.equipment_me.defense_up > 0 ) {
					if( str != string.Empty ) str += ", ";
					str += "DEF +" + data.data.equipment_me.defense_up.ToString();
				}
				if( data.data.equipment_me.hp_max_up > 0 ) {
					if( str != string.Empty ) str += ", ";
					str += "MAX HP +" + data.data.equipment_me.hp_max_up.ToString();
				}
				if( data.data.equipment_me.speed_up > 0 ) {
					if( str != string.Empty ) str += ", ";
					str += "SPD +" + data.data.equipment_me.speed_up.ToString();
				}
				Debug.Log( str );
				UITools.setLabelText( uiLabelAttr, str );
			}
		}
		Debug.Log( data.description );
		UITools.setLabelText( uiLabelDesc, data.description );
		
		if( uiSpriteIcon != null ) {
			// The atlas is chosen by type and the sprite name is the equipment code, so each code
			// needs a sprite of that name in its type's atlas.
			int atlasIdx = eqptTypeToAtlasIndex( data.eqptType );
			uiSpriteIcon.atlas		= atlasList[ atlasIdx ];
			uiSpriteIcon.spriteName	= data.eqpt_code;
		}
		
		createButton();
	}
	
	private void createButton()
	{
		GameObject	prefab = null;
		// Layout None or Max matches no case and leaves prefab null.
		switch( dataOneItem.layoutType ) {
		case EnumLayoutType.Equipment:
			prefab = prefabBtnEquip;
			break;
		case EnumLayoutType.Store:
			prefab = prefabBtnBuy;
			break;
		case EnumLayoutType.Selling:
			prefab = prefabBtnSell;
			break;
		}
		GameObject obj = Instantiate( prefab ) as GameObject;
		// Local position and scale are read from the fresh instance and written back after
		// reparenting, so the prefab's own local layout holds under bottom.
		Vector3 localPosition	= obj.transform.localPosition;
		Vector3 localScale		= obj.transform.localScale;
		
		button									= obj;
		button.transform.parent					= bottom.transform;
		button.transform.localPosition			= localPosition;
		button.transform.localScale				= localScale;
		
		switch( dataOneItem.layoutType ) {
		case EnumLayoutType.Store:
			// ラベルに値段を設定するのは、商品画面のみ
			UITools.setChildLabelText( button, "Label", dataOneItem.eqptBase.purchase_price.ToString()  );
			break;
		}
		
		
		// For example, a weapon row with id 123 sends "Weapon;123", and a row without an owned
		// copy sends "Weapon;0".
		string messageValue = string.Format( "{0};{1}", eqptType.ToString(), eqptId );
		setButtonMessageValue( messageValue );
	}
	
	private void setEquipStatus( string memberUnitId )
	{
		// Any id other than "0", an empty string included, counts as equipped.
		if( memberUnitId != "0" ) {
			doEquip( memberUnitId );
		} else {
			doUnequip();
		}
	}
	
	private void setButtonMessageValue( string messageValue )
	{
		if( button != null ) {
			ButtonMessageHandler control = button.GetComponent<ButtonMessageHandler>();
			if( control != null ) {
				control.messageValue = messageValue;
			}
		}
	}
	
	private void setActiveButton( bool active )
	{
		if( button != null ) {
			button.SetActive( active );
		}
	}
	
	private void setActiveEquippedChara( bool active )
	{
		if( equippedChara != null ) {
			equippedChara.SetActive( active );
		}
	}
	
	/// <summary>
	/// Maps the shared equipment type to an atlasList index; types outside the three cases return
	/// -1.
	/// </summary>
	private int eqptTypeToAtlasIndex( CommTypes.EnumEqptType eqptType )
	{
		switch( eqptType ) {
		case CommTypes.EnumEqptType.Weapon:
			return ATLAS_WEAPON;
		case CommTypes.EnumEqptType.Armor:
			return ATLAS_ARMOR;
		case CommTypes.EnumEqptType.Accessory:
			return ATLAS_ACCESSORY;
		}
		return -1;
	}
	
	private void doEquip( string memberUnitId )
	{
		setActiveButton( false );
		setActiveEquippedChara( true );
		if( memberUnitId != string.Empty ) {
		}
	}
	
	private void doUnequip()
	{
		setActiveButton( true );
		setActiveEquippedChara( false );
	}
	
	// オブジェクトの削除
	void onRemoveAnimFinished()
	{
		Destroy( this.gameObject );
	}

}
