/*
 * Drives the equipment screen's three pages (unit list, unit info and equipment list) as named
 * states in a StateManager, and sends equip and unequip requests to the server through the
 * required MemberEquip component. Messenger events registered in OnAwake switch pages and start
 * requests. Each page's enter and leave callback broadcasts show or hide messages, then starts a
 * 0.3 second TimerBase whose time-up advances the state manager by one step. Clicking a unit
 * stores selectedMemberUnitId, which every later request uses. An equip request resends all three
 * slot ids with one of them replaced; on success it syncs the cached unit and equipment ownership
 * and rebroadcasts the slot info and the stat bonuses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//
// 装備ウィンドウ本体部分 制御
//
[RequireComponent (typeof(Velnelix.ServerAccess.MemberEquip))]
public class EquipmentController : PlayerUnitClickHandler
{
	// Attribute
	public GameObject attrGameObjRoot;
	public Dictionary<string, GameObject> attrGameObjs = new Dictionary<string, GameObject>();
	public GameObject prefabAttr;
	public GameObject charaName;
 	public GameObject charaElem;
 	public NEDUIDraggableCamera draggableCamera;
	/// <summary>
	/// Each flag is set just before its load message is sent and is never cleared, so each panel
	/// load message goes out at most once per controller instance.
	/// </summary>
	private bool isUnitPanelLoaded = false;		// ユニットパネルのロード状態(同時にロードさせないため)
	private bool isWindowPanelLoaded = false;	// ウィンドウパネルのロード状態(同時にロードさせないため)

	/// <summary>
	/// Fetched in init from the component required by the class attribute. requestEquip stops
	/// without sending anything while it is null.
	/// </summary>
	protected Velnelix.ServerAccess.MemberEquip 	wwwMemberEquip = null; // Webから装備状態を取得
	/// <summary>
	/// Set on every unit click, including material units that stop before the info page. All equip
	/// and unequip handlers pass this id.
	/// </summary>
	protected string selectedMemberUnitId;
	/// <summary>
	/// An equipment id of "0" marks an empty slot. The unequip coroutines send it in place of a
	/// real item id.
	/// </summary>
	protected const string EMPTY_MEMBER_EQPT_ID = "0";
	/// <summary>
	/// Written as an item's owner when updateMemberUnitId takes that item off a unit.
	/// </summary>
	protected const string EMPTY_MEMBER_UNIT_ID = "0";
	protected MessageRegisterHelper msgRegisterHelper;
	/// <summary>
	/// The three show-list handlers set this before switching pages, because EnterPageEqptInfo
	/// reads it to decide whether to show the empty-list label.
	/// </summary>
	protected CommTypes.EnumEqptType eqptListType;

	/// <summary>
	/// 状態遷移+記録
	/// </summary>
	protected StateManager stateManager = new StateManager();
	
	// 防具/武器/アクセサリー/アイテムリスト   画面状態
	private enum EnumPageState{
		/// <summary>
		/// Member names double as state keys through ToString, and msgOnClickBtnBack parses message
		/// text against them. Renaming a member therefore changes both the registered state and the
		/// accepted back-button values.
		/// </summary>
		None = 0,
		UnitList = 1,
		UnitInfo = 2,
		EqptList = 3,
	}
	
	// メソッドで次のステートを読み出し。設定は、直接フィールドにアクセスするという非対称さをプロパティで対象にさせる狙い
	private EquipmentController.EnumPageState _pageState;
	/// <summary>
	/// Reading returns the backing field. Assigning passes the state's name to
	/// stateManager.changeState, which is keyed by the names registered in init.
	/// </summary>
	private EquipmentController.EnumPageState pageState{
		get {return _pageState;}
		set {stateManager.changeState(value.ToString());}
	}
	
	/// <summary>
	/// Every listener goes through msgRegisterHelper, so OnDestroy can remove them all in one call.
	/// init runs here, which adds the states before Start switches to the first page.
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake();
		
		this.msgRegisterHelper = new MessageRegisterHelper(Messenger);
		this.msgRegisterHelper.register ( new Listener("Equipment.ShowUnitList", this.gameObject, "msgShowUnitList" ));
		this.msgRegisterHelper.register ( new Listener("Equipment.ShowUnitInfo", this.gameObject, "msgShowUnitInfo" ));
		this.msgRegisterHelper.register ( new Listener("Equipment.ShowEqptList", this.gameObject, "msgShowEqptList" ));
		this.msgRegisterHelper.register ( new Listener("Equipment.RequestEquip", this.gameObject, "equipOnClick" ));
		this.msgRegisterHelper.register ( new Listener("Equipment.ShowWeaponList", this.gameObject, "msgShowWeaponList" ));
		this.msgRegisterHelper.register ( new Listener("Equipment.ShowArmorList", this.gameObject, "msgShowArmorList" ));
		this.msgRegisterHelper.register ( new Listener("Equipment.ShowAccessoryList", this.gameObject, "msgShowAccessoryList" ));
		
		this.msgRegisterHelper.register ( new Listener ("Equipment.OnClickEquipWeapon", this.gameObject, "msgClickEquipWeapon"));
		this.msgRegisterHelper.register ( new Listener ("Equipment.OnClickEquipArmor", this.gameObject, "msgClickEquipArmor"));
		this.msgRegisterHelper.register ( new Listener ("Equipment.OnClickEquipAccessory", this.gameObject, "msgClickEquipAccessory"));
		this.msgRegisterHelper.register ( new Listener ("Equipment.OnClickUnequip", this.gameObject, "msgOnClickUnequip"));
		this.msgRegisterHelper.register ( new Listener ("Equipment.OnClickBtnBack", this.gameObject, "msgOnClickBtnBack"));
		// This external event advances the state manager just as the page timer does, by calling
		// NextStateStep.
		this.msgRegisterHelper.register ( new Listener ("CommonUI.DisplayNextContent", this.gameObject, "NextStateStep"));
		this.msgRegisterHelper.register ( new Listener ("UnitList.AfterSetupViewport", this.gameObject, new Listener.Callback(AfterSetUpViewport))); // 表示更新後にアイコンステータスを再設定する
		this.msgRegisterHelper.register ( new Listener ("UnitList.UpdateUnitCount", this.gameObject, new Listener.Callback(OnUpdateUnitCount))); // これ以下の階層でのアイコンステータス設定制御

		init();
	}
	
	// Use this for destroy
	protected override void OnDestroy()
	{
		base.OnDestroy();
		this.msgRegisterHelper.unregisterAll();
	}
	
	// Use this for initialization
	protected override void Start () {
	    base.Start();
		// Switching to UnitList here relies on the states that init added during OnAwake.
		this.pageState = EnumPageState.UnitList;
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	private void init()
	{
		// リスエスト用に必要なコンポーネント取得
		wwwMemberEquip = gameObject.GetComponent<Velnelix.ServerAccess.MemberEquip>();
		
		// 画面状態と、その状態遷移を登録
		this.stateManager.addState(
			new StateBase(
				EnumPageState.None.ToString()
			, null
			, null
			, null));
		// Each page state pairs an enter and a leave callback, with the middle slot left null. The
		// None state has no callbacks at all.
		this.stateManager.addState(
		  new StateBase(
			EnumPageState.UnitList.ToString()
			, this.EnterPageUnitList
			, null
			, this.LeavePageUnitList));
		this.stateManager.addState(
		  new StateBase(
			EnumPageState.UnitInfo.ToString()
			, this.EnterPageUnitInfo
			, null
			, this.LeavePageUnitInfo));
		this.stateManager.addState(
		  new StateBase(
			EnumPageState.EqptList.ToString()
			, this.EnterPageEqptInfo
			, null
			, this.LeavePageEqptInfo));
	}

	#region for debug

	/// <summary>
	/// for debug
	/// </summary>
	private void dumpUnitData( string unitId, string memberUnitId )
	{
		// Looks the unit up in the unit list by member id and in the cache by unit id. A missing
		// key is logged rather than thrown.
		if ( CommData.UnitList.unitItems.ContainsKey( memberUnitId ) )
		{
			Debug.LogWarning( "dataUnit from UnitList. json=" + JsonTools.objToJson( CommData.UnitList.unitItems[memberUnitId] ) );
		}
		else
		{
			Debug.LogWarning( "dataUnit from UnitList. NOT FOUND!! memberUnitId=" + memberUnitId );
		}
		if ( CommData.CachedUnits.ContainsKey(unitId) )
		{
			Debug.LogWarning( "dataUnit from Cached. json=" + JsonTools.objToJson( CommData.CachedUnits[unitId] ) );
		}
		else
		{
			Debug.LogWarning( "dataUnit from Cached. NOT FOUND!! unitId=" + unitId );
		}
	}
	#endregion // for debug

	#region	// for ReFactor

	/// <summary>
	/// Units the onClick.
	/// </summary>
	protected override System.Collections.IEnumerator unitOnClick()
	{
		//	List以外のものも生成しておく
        yield return this.StartCoroutine( this.synthesize() );
		// synthesize runs before the base click handling, so both panel load messages are sent
		// before clickedUnitDataItem is examined.
		yield return this.StartCoroutine(base.unitOnClick());
		// The three equip buttons are refreshed from owned item counts, whichever unit was clicked
		// and even when none was.
		this.EnableEquipBtn("Equipment.EnableWeaponBtn",CommTypes.EnumEqptType.Weapon);
		this.EnableEquipBtn("Equipment.EnableArmorBtn",CommTypes.EnumEqptType.Armor);
		this.EnableEquipBtn("Equipment.EnableAccessoryBtn",CommTypes.EnumEqptType.Accessory);
		// With no clicked unit, the coroutine ends here, after refreshing only the buttons.
		if ( clickedUnitDataItem == null )
		{
			yield break;
		}
		DataUnitList.DataUnitItem chara=(DataUnitList.DataUnitItem)clickedUnitDataItem;
 		// The id is recorded before the material check, so it changes even when a material unit is
 		// clicked.
 		selectedMemberUnitId=chara.member_unit_id;
		// The material flag is compared as the string "1".
		if(chara.is_material == "1")
		{	// 素材の場合はクリックしても反応しない
			Debug.Log("material can not equip anything");
			yield break;
		}
		Debug.LogWarning( "chara. json=" + JsonTools.objToJson(chara) );
		this.dumpUnitData( chara.unit_id, chara.member_unit_id );
		
		// Slot info is broadcast before the page switch, followed by the clicked unit, the two
		// slider values and the stat totals.
		this.setupUnitInfoPage();
		this.pageState = EnumPageState.UnitInfo;
		Messenger.SendToListeners(new ObjectMessage("Equipment.OnClickUnit",chara));
		
		Messenger.SendToListeners(new Message("Equipment.UpdateExpSliderValue", this.calcExpSliderValue(chara).ToString())) ;
		Messenger.SendToListeners(new Message("Equipment.UpdateSkillExpSliderValue", this.calcSkillExpSliderValue(chara).ToString())) ;		
		
		// 「武器」「防具」「付属品」の補正値を加算した「最大HP」「物理攻撃力」「防御力」「Speed」を表示するように変更
		DataUnitBase unitData = CommData.UnitList.unitItems[chara.member_unit_id];
		// Totals are recalculated before the ValueInit broadcast that EqptObjListenerAddValue
		// renders.
		unitData.CalculateTotalEquipmentValue(true);
		Messenger.SendToListeners(new ObjectMessage("EquipValueAdd.ValueInit", unitData));
	}
	

	/// <summary>
	/// Checks to equip.
	/// </summary>
	/// <param name='unitData'>
	/// Unit data.
	/// </param>
	protected override bool CheckIsClickable(DataUnitList.DataUnitItem unitData)
	{
		// Every unit counts as clickable here; material units are filtered out later, inside
		// unitOnClick.
		return true;
	}
	
	/// <summary>
	/// Enables the status of the equip button.
	/// </summary>
	/// <param name='msg'>
	/// Message.
	/// </param>
	/// <param name='eqptType'>
	/// Eqpt type.
	/// </param>
	private void EnableEquipBtn(string msg, CommTypes.EnumEqptType eqptType)
	{
		// The flag is sent as the text "true" or "false". A button is enabled only when at least
		// one item of its type is owned.
		string activeFlag="false";
		int totalEqptCount=CommData.memberEqptAll.getEqptCount(eqptType);
		if ( totalEqptCount > 0 )
		{
			activeFlag="true";
		}
		Messenger.SendToListeners(new Message(msg, activeFlag));
 	}

	/// <summary>
	/// Sets the active status the eqpt window.
	/// </summary>
	/// <param name="msg">Message.</param>
 	// 現在：ユニットリスト一覧
	private void msgShowUnitList(Message msg)
	{
		Messenger.SendToListeners(new Message("CommonUI.MoveNavigationToTop", "false"));
		// bool.Parse throws unless the value reads true or false. A true value sets the support
		// label and shows the top UI; any other parsed value hides it.
		if(bool.Parse(msg.MessageValue)){
			UITools.setLabelText ("lbl_support","Unit Info");
			Messenger.SendToListeners(new Message("Scene.TopCommonUIActive","true"));	
		}else{
			Messenger.SendToListeners(new Message("Scene.TopCommonUIActive","false"));		
		}
	}
	
 	// 現在：ユニット情報
	private void msgShowUnitInfo(Message msg)
	{
		// Unlike the unit-list handler, this asks for the navigation to move to the top, whatever
		// the flag is.
		Messenger.SendToListeners(new Message("CommonUI.MoveNavigationToTop", "true"));
		if(bool.Parse(msg.MessageValue))
		{
			UITools.setLabelText ("lbl_support","Unit Info");
		}
	}
	
 	// 現在：装備品一覧
	private void msgShowEqptList(Message msg)
	{
		if(bool.Parse(msg.MessageValue)){
			UITools.setLabelText ("lbl_support","Eqpt List");
		}
	}
	
	/// <summary>
	/// Equips the on click.
	/// </summary>
	/// <param name='m'>
	/// M.
	/// </param>
	private void equipOnClick( Message m )
	{
		// The expected format is "Type;memberEqptId"; for example, "Armor;123" starts
		// requestEquipArmor for the selected unit with item "123". Any other piece count is
		// ignored. Enum.Parse throws on an unknown type name, and a parsed type outside the three
		// cases does nothing.
		string[] values = m.MessageValue.Split(';');
		if(values.Length != 2)
		{
			// 形式が不正なものは無視
		  return;
		}

		// 配列要素の取得ミスを防ぐために、ここで分けておく
  		string eqptTypeStr=values[0];
		string memberEqptId=values[1];
		CommTypes.EnumEqptType eqptType=(CommTypes.EnumEqptType)System.Enum.Parse(typeof(CommTypes.EnumEqptType),eqptTypeStr);
		switch (eqptType) { 
		case CommTypes.EnumEqptType.Weapon: 
			StartCoroutine(requestEquipWeapon(this.selectedMemberUnitId, memberEqptId));
		  	break; 
		case CommTypes.EnumEqptType.Armor: 
			StartCoroutine(requestEquipArmor(this.selectedMemberUnitId, memberEqptId) ); 
		  	break; 
		case CommTypes.EnumEqptType.Accessory: 
			StartCoroutine(requestEquipAccessory(this.selectedMemberUnitId, memberEqptId) ); 
		  	break; 
		}
    }
	
	/// <summary>
	/// Displays the weapon list.
	/// </summary>
	/// <param name='msg'>
	/// Message.
	/// </param>
	private void msgShowWeaponList(Message msg)
	{
		// The list type is stored before the page change, because the enter callback for EqptList
		// reads it.
		this.eqptListType=CommTypes.EnumEqptType.Weapon;
		Messenger.SendToListeners(new Message("EquipmentList.Init",this.eqptListType.ToString()));
		pageState=EnumPageState.EqptList;
	}
	
	private void msgShowArmorList(Message msg)
	{
		this.eqptListType=CommTypes.EnumEqptType.Armor;
		Messenger.SendToListeners(new Message("EquipmentList.Init",this.eqptListType.ToString()));
		pageState=EnumPageState.EqptList;
	}
	
	private void msgShowAccessoryList(Message msg)
	{
		this.eqptListType=CommTypes.EnumEqptType.Accessory;
		Messenger.SendToListeners(new Message("EquipmentList.Init",this.eqptListType.ToString()));
		pageState=EnumPageState.EqptList;
	}
	
	private void countEquipAddValue( DataUnitList.DataUnitItem unitDataItem )
	{
		// Looks the unit up in CommData.UnitList by member id, recalculates its totals and sends
		// ValueAdd so the bonus labels refresh. A null item does nothing.
		if ( unitDataItem != null )
		{
			// 「武器」「防具」「付属品」の補正値を加算した「最大HP」「物理攻撃力」「防御力」「Speed」を表示するように変更
			DataUnitBase unitData = CommData.UnitList.unitItems[unitDataItem.member_unit_id];
			unitData.CalculateTotalEquipmentValue(true);
			Messenger.SendToListeners(new ObjectMessage("EquipValueAdd.ValueAdd", unitData));
		}
	}
	
	/// <summary>
	/// Equips the weapon.
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	protected virtual void msgClickEquipWeapon(Message msg)
	{
		// The message value is the member equipment id itself, without the "Type;" prefix that
		// equipOnClick expects.
		StartCoroutine(requestEquipWeapon(this.selectedMemberUnitId, msg.MessageValue));
	}
	
	/// <summary>
	/// Equips the armor.
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	protected virtual void msgClickEquipArmor(Message msg)
	{
		StartCoroutine(requestEquipArmor(this.selectedMemberUnitId, msg.MessageValue) );
	}
	
	/// <summary>
	/// Equips the accessory.
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	protected virtual void msgClickEquipAccessory(Message msg)
	{
		StartCoroutine(requestEquipAccessory(this.selectedMemberUnitId, msg.MessageValue ) );
	}

	/// <summary>
	/// Raises the on click unequip event.
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	private void msgOnClickUnequip(Message msg)
	{
		// The message value must be a slot type name. Unequipping sends the empty id for that slot
		// only, and the other two slots keep their items.
		CommTypes.EnumEqptType eqptType=(CommTypes.EnumEqptType)System.Enum.Parse(typeof(CommTypes.EnumEqptType),msg.MessageValue);
		switch (eqptType) { 
		case CommTypes.EnumEqptType.Weapon: 
			StartCoroutine(requestUnequipWeapon(this.selectedMemberUnitId));
		  	break; 
		case CommTypes.EnumEqptType.Armor: 
			StartCoroutine(requestUnequipArmor(this.selectedMemberUnitId) ); 
		  	break; 
		case CommTypes.EnumEqptType.Accessory: 
			StartCoroutine(requestUnequipAccessory(this.selectedMemberUnitId) ); 
		  	break; 
		}
	}
	
	/// <summary>
	/// Raises the on click back event.
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	private void msgOnClickBtnBack(Message msg)
	{
		// The value must name an EnumPageState; for example, "UnitList" leaves the current page
		// and returns to the list.
		EnumPageState nextPageState=(EnumPageState)System.Enum.Parse(typeof(EnumPageState),msg.MessageValue);
		pageState = nextPageState;
	}

	private void AfterSetUpViewport(Message msg)
	{
		// Icon statuses are reapplied whenever the list redraws its viewport or its unit count
		// changes.
		InitUnitIconStatus();	
	}

	private void OnUpdateUnitCount(Message msg)
	{
		InitUnitIconStatus();
	}

	private void setupUnitInfoPage()
	{
		// Rebroadcasts all three slots for selectedMemberUnitId.
		this.updateInfoWeapon();
		this.updateInfoArmor();
		this.updateInfoAccessory();
	}

	/// <summary>
	/// Enters the page unit list.
	/// </summary>
	private void EnterPageUnitList()
	{
		// Scrolls the camera back to the top and hides the top common UI before the icon statuses
		// are reset.
		Messenger.SendToListeners(new Message("CommonUI.DragCameraScrollToTop", "true"));
		Messenger.SendToListeners(new Message("Equipment.ShowUnitList", "true"));
		Messenger.SendToListeners(new Message("Scene.TopCommonUIActive","false"));
		InitUnitIconStatus();
		// Each page callback ends by arming the timer, which calls NextStateStep after 0.3
		// seconds.
		this.StartTimer();
	}
	
	/// <summary>
	/// Leaves the page unit list.
	/// </summary>
	private void LeavePageUnitList()
	{
		// The flag is sent as bool.FalseString, which is "False".
		Messenger.SendToListeners(new Message("UnitList.DisplayList", bool.FalseString));
		Messenger.SendToListeners(new Message("Equipment.ShowUnitList", "false"));
		this.StartTimer();
	}
	
	/// <summary>
	/// Enters the page unit info.
	/// </summary>
	private void EnterPageUnitInfo()
	{
		Messenger.SendToListeners(new Message("Equipment.ShowUnitInfo", "true"));
		this.StartTimer();
	}
	
	/// <summary>
	/// Leaves the page unit info.
	/// </summary>
	private void LeavePageUnitInfo()
	{
		Messenger.SendToListeners(new Message("Equipment.ShowUnitInfo", "false"));
		this.StartTimer();
	}
	
	/// <summary>
	/// Enters the page eqpt info.
	/// </summary>
	private void EnterPageEqptInfo()
	{
		// Unlike EnterPageUnitList, this sends an empty string as the scroll message value.
		Messenger.SendToListeners(new Message("CommonUI.DragCameraScrollToTop", string.Empty));
		Messenger.SendToListeners(new Message("Equipment.ShowEqptList", "true"));
		this.StartTimer();
	
		// 所持してるアイテムが存在しない時は、「装備品なし」メッセージを表示
		int totalEqptCount=CommData.memberEqptAll.getEqptCount(this.eqptListType);
		// The value is bool.ToString, so "True" or "False". It is "True" when the selected type
		// has zero or fewer owned items.
		Messenger.SendToListeners(
			new Message("Equipment.DisplayLabelListEmpty", (totalEqptCount <= 0).ToString()));
	}
	
	/// <summary>
	/// Leaves the page eqpt list.
	/// </summary>
	private void LeavePageEqptInfo()
	{
		// Stops the list's spring motion before the list is hidden. The camera reference may be
		// unset, so it is checked first.
		if(this.draggableCamera != null)
		{
			draggableCamera.stopSpringMovement();
		}
		
		Messenger.SendToListeners(new Message("Equipment.ShowEqptList", "false"));
		this.StartTimer();
	}
	
	/// <summary>
	/// Nexts the state step.
	/// </summary>
	public void NextStateStep()
	{
		// Called by the page timer and by the CommonUI.DisplayNextContent event.
		this.stateManager.nextStep();
	}

	/// <summary>
	/// Starts the timer. 表示ウィンドウ/非表示ウィンドウの整合性を取る目的で使用
	/// </summary>
	private void StartTimer()
	{
		// Reuses the TimerBase on this GameObject and adds one on first use. OnTimeUp is
		// reassigned on every call before the timer is started.
		TimerBase timeBase=gameObject.GetComponent<TimerBase>();
		if(timeBase == null)
		{
			timeBase =gameObject.AddComponent<TimerBase>();
		}
		
		if(timeBase != null)
		{
			timeBase.OnTimeUp = this.NextStateStep;
			timeBase.StartTimer(0.3f);
		}
	}
	
	private System.Collections.IEnumerator requestEquip(
		 string memberUnitId, string weaponId, string armorId, string accessoryId)
	{
		// With no request component, the coroutine ends without sending anything and without
		// calling showMessage.
		if(wwwMemberEquip == null){
			yield break;
		}
		
		// サーバーに装備状態を更新してもらう
		yield return StartCoroutine(wwwMemberEquip.request(
			new object[]{
				memberUnitId, 
				armorId, 
				weaponId, 
				accessoryId}));
		
		Debug.Log("Sent equip request.");
		
		// On success, the returned unit item updates the local caches. On failure, the server's
		// error code is shown in a notice.
		if(wwwMemberEquip.success) 
		{
			this.updateAfterEquipResponsed(this.wwwMemberEquip.dataItem.item);
		}
		else
		{
		  this.showMessage(wwwMemberEquip.success, wwwMemberEquip.responseData.error_code);
		  yield break;
		}

		yield return new WaitForSeconds(0.0f);
	}
	
	/// <summary>
	/// Param memberEqptId 0 is NOT EQUIP
	/// </summary>
	protected System.Collections.IEnumerator requestEquipWeapon(string memberUnitId, string memberEqptId)
	{
		// The other two slots are read from the cached unit and resent unchanged. For example,
		// equipping weapon "55" on a unit holding armor "12" and accessory "0" sends armor 12,
		// weapon 55 and accessory 0. An unknown unit sends nothing.
		DataUnitList.DataUnitItem dataUnit = CommCtrl.unitList.Get(memberUnitId);
		if(dataUnit != null){
			yield return StartCoroutine(
				requestEquip(memberUnitId, memberEqptId, dataUnit.member_armor_id, dataUnit.member_accessory_id));
			// After success, the equipment list is told which item changed, and the stat bonuses
			// are rebroadcast.
			if(wwwMemberEquip.success){
				Messenger.SendToListeners(new Message("EquipmentList.UpdateEquipStatus", memberEqptId));
				this.countEquipAddValue(dataUnit);								
			}
		}
	}
	
	/// <summary>
	/// Requests the equip armor.
	/// </summary>
	protected System.Collections.IEnumerator requestEquipArmor(string memberUnitId, string memberEqptId)
	{
		DataUnitList.DataUnitItem dataUnit = CommCtrl.unitList.Get(memberUnitId);
		if(dataUnit != null)
		{
			yield return StartCoroutine(
				requestEquip(memberUnitId, dataUnit.member_weapon_id, memberEqptId, dataUnit.member_accessory_id));
			if(wwwMemberEquip.success){
				Messenger.SendToListeners(new Message("EquipmentList.UpdateEquipStatus", memberEqptId));				
				this.countEquipAddValue(dataUnit);								
			}
		}
	}
	
	/// <summary>
	/// Requests the equip accessory.
	/// </summary>
	protected System.Collections.IEnumerator requestEquipAccessory(string memberUnitId, string memberEqptId)
	{
		DataUnitList.DataUnitItem dataUnit = CommCtrl.unitList.Get(memberUnitId);
		if ( dataUnit != null)
		{
			yield return StartCoroutine(
				requestEquip(memberUnitId, dataUnit.member_weapon_id, dataUnit.member_armor_id, memberEqptId));
			if(wwwMemberEquip.success){
				Messenger.SendToListeners(new Message("EquipmentList.UpdateEquipStatus", memberEqptId));
				this.countEquipAddValue(dataUnit);								
			}
		}
	}
	
	/// <summary>
	/// Requests the unequip weapon.
	/// </summary>
	private System.Collections.IEnumerator requestUnequipWeapon(string memberUnitId )
	{
		// Unequipping is an equip request with the empty id, so it follows the same success
		// handling.
		yield return StartCoroutine(requestEquipWeapon(memberUnitId, EMPTY_MEMBER_EQPT_ID ) );
	}
	
	/// <summary>
	/// Requests the unequip armor.
	/// </summary>
	private System.Collections.IEnumerator requestUnequipArmor(string memberUnitId )
	{
		yield return StartCoroutine(requestEquipArmor(memberUnitId, EMPTY_MEMBER_EQPT_ID) );
	}
	
	/// <summary>
	/// Requests the unequip accessory.
	/// </summary>
	private System.Collections.IEnumerator requestUnequipAccessory(string memberUnitId )
	{
		yield return StartCoroutine(requestEquipAccessory(memberUnitId, EMPTY_MEMBER_EQPT_ID) );
	}
	
	/// <summary>
	/// Calcs the exp slider value.
	/// </summary>
	/// <returns>
	/// The exp slider value.
	/// </returns>
	/// <param name='dataUnit'>
	/// Data unit.
	/// </param>
	private float calcExpSliderValue(DataUnitList.DataUnitItem dataUnit)
	{
		// The slider shows progress through the current level's experience span. For example, if
		// level start is 100, the next level is 300 and the exp is 150, the result is 50 / 200 =
		// 0.25.
		long beforeExp=VELNELIX.FORMULA.calc_unit_exp(dataUnit.rarity,dataUnit.unit_level);
		long afterExp=VELNELIX.FORMULA.calc_unit_exp(dataUnit.rarity,(dataUnit.unit_level + 1));
		long totalExp=afterExp - beforeExp;
		return this.calcSliderValue(dataUnit.unit_exp - beforeExp,totalExp);
	}
	
	/// <summary>
	/// Calcs the skill exp slider value.
	/// </summary>
	/// <returns>
	/// The skill exp slider value.
	/// </returns>
	/// <param name='dataUnit'>
	/// Data unit.
	/// </param>
	private float calcSkillExpSliderValue(DataUnitList.DataUnitItem dataUnit)
	{
		// Same computation as the unit exp slider, but using skill level and skill exp.
		long beforeSkillExp=VELNELIX.FORMULA.calc_unit_skill_exp(dataUnit.rarity,dataUnit.skill_level);
		long afterSkillExp=VELNELIX.FORMULA.calc_unit_skill_exp(dataUnit.rarity,(dataUnit.skill_level + 1));
		long totalSkillExp=afterSkillExp - beforeSkillExp;
		return this.calcSliderValue(dataUnit.skill_exp - beforeSkillExp,totalSkillExp);
	}
	
	/// <summary>
	/// Calcs the slider value.
	/// </summary>
	/// <returns>
	/// The slider value.
	/// </returns>
	/// <param name='curValue'>
	/// Current value.
	/// </param>
	/// <param name='maxValue'>
	/// Max value.
	/// </param>
	private float calcSliderValue(long curValue, long maxValue)
	{
		// This is float division, so a zero span yields Infinity or NaN instead of throwing.
		float retValue=(float)curValue / (float)maxValue;
		// 0の時はスライダー状態を判別できない。バーをわずかに表示されるように修正。
		if(retValue > 0.0f && retValue < 0.01f)
		{
			// Values strictly between 0 and 0.01 are raised to 0.01; for example, 0.004 becomes
			// 0.01. Exactly 0 and negative values pass through unchanged.
			retValue = 0.01f;
		}
		return retValue;;
	}
	
	private void updateInfoWeapon()
	{
		DataMemberEqptAll.MemberEqptBase equipment = null;
		DataEquipmentBase.EqptBase dataEquipmentBase = null;
		// An empty slot sends a null payload, and a code missing from eqptList also yields
		// whatever getDataByCode returns for it.
		equipment = CommData.memberEqptAll.getEqptByUnitId(CommTypes.EnumEqptType.Weapon,this.selectedMemberUnitId);
		if(equipment != null){
			dataEquipmentBase=CommData.eqptList.getDataByCode(equipment.equipment_code);
		}else{
			dataEquipmentBase =null;
		}
		Messenger.SendToListeners(new ObjectMessage("EquipPosStatus.UpateWeapon",dataEquipmentBase));
	}
	
	private void updateInfoArmor()
	{
		DataMemberEqptAll.MemberEqptBase equipment = null;
		DataEquipmentBase.EqptBase       equipBase = null;
		equipment = CommData.memberEqptAll.getEqptByUnitId(CommTypes.EnumEqptType.Armor,this.selectedMemberUnitId);
		if(equipment != null){
			equipBase=CommData.eqptList.getDataByCode(equipment.equipment_code);
		}else{
			equipBase =null;
		}
		Messenger.SendToListeners(new ObjectMessage("EquipPosStatus.UpateArmor",equipBase));
	}
	
	private void updateInfoAccessory()
	{
		DataMemberEqptAll.MemberEqptBase equipment = null;
		DataEquipmentBase.EqptBase       equipBase = null;
		equipment = CommData.memberEqptAll.getEqptByUnitId(CommTypes.EnumEqptType.Accessory,this.selectedMemberUnitId);
		if(equipment != null){
			equipBase=CommData.eqptList.getDataByCode(equipment.equipment_code);
		}else{
			equipBase =null;
		}
		Messenger.SendToListeners(new ObjectMessage("EquipPosStatus.UpateAccessory",equipBase));
	}

	private void updateInfoEqpt(CommTypes.EnumEqptType eqptType)
	{
		// Any other equipment type sends nothing.
		switch (eqptType) {
		case CommTypes.EnumEqptType.Weapon:
			this.updateInfoWeapon();
			break;
		case CommTypes.EnumEqptType.Armor:
			this.updateInfoArmor();
			break;
		case CommTypes.EnumEqptType.Accessory:
			this.updateInfoAccessory();
			break;
		}
	}

	/// <summary>
	/// check status to changed
	/// </summary>
	private void updateAfterEquipResponsed(DataUnitList.DataUnitItem newDataUnit)
	{
		// A null response item leaves every cache and display as it was.
		if (newDataUnit != null)
		{
			// The cached copy is looked up by the response's member id. If it is absent, syncing
			// is skipped, but the slot info is still rebroadcast from memberEqptAll.
			DataUnitList.DataUnitItem oldDataUnit = CommCtrl.unitList.Get(newDataUnit.member_unit_id);
			if (oldDataUnit != null)
			{
				this.SyncEqptData(newDataUnit, oldDataUnit);
			}
			this.updateInfoEqpt(CommTypes.EnumEqptType.Weapon);
			this.updateInfoEqpt(CommTypes.EnumEqptType.Armor);
			this.updateInfoEqpt(CommTypes.EnumEqptType.Accessory);
			Messenger.SendToListeners(
				new ObjectMessage("UnitList.UpdateExtraIcon", CommCtrl.unitList.Get(newDataUnit.member_unit_id)));
		}
	}

	/// <summary>
	/// Moves item ownership only when a slot's id changed. The old item's owner becomes "0" and the
	/// new item's owner becomes the unit. For example, weapon "7" replaced by "9" marks 7 as
	/// unowned and 9 as owned by this unit. An empty id on either side skips that side.
	/// </summary>
	private void updateMemberUnitId(string memberUnitId, string newMemberEqptId, string oldMemberEqptId)
	{
		if ( newMemberEqptId != oldMemberEqptId )
		{
			if ( oldMemberEqptId != EMPTY_MEMBER_UNIT_ID )
			{
				// remove old
				CommCtrl.memberEqptAll.setMemberUnitId(oldMemberEqptId, EMPTY_MEMBER_UNIT_ID);
			}
			if ( newMemberEqptId != EMPTY_MEMBER_UNIT_ID )
			{
				// change new
				CommCtrl.memberEqptAll.setMemberUnitId(newMemberEqptId, memberUnitId);
			}
		}
	}

	/// <summary>
	/// update eqpt data
	/// </summary>
	private void SyncEqptData(DataUnitList.DataUnitItem srcData, DataUnitList.DataUnitItem destData)
	{
		// syncronize data in CommData.memberEqptAll
		this.updateMemberUnitId(srcData.member_unit_id, srcData.member_weapon_id, destData.member_weapon_id);
		this.updateMemberUnitId(srcData.member_unit_id, srcData.member_armor_id, destData.member_armor_id);
		this.updateMemberUnitId(srcData.member_unit_id, srcData.member_accessory_id, destData.member_accessory_id);

		// syncronize data in destData.
		destData.member_weapon_id = srcData.member_weapon_id;
		destData.member_armor_id = srcData.member_armor_id;
		destData.member_accessory_id = srcData.member_accessory_id;
		destData.weapon_code = srcData.weapon_code;
		destData.armor_code = srcData.armor_code;
		destData.accessory_code = srcData.accessory_code;
	}

	#endregion	// for ReFactor

	#region for LoadAsync

	/// <summary>
	/// The unit panel load is requested before the window panel load; each runs at most once,
	/// because of its flag.
	/// </summary>
	private System.Collections.IEnumerator synthesize()
	{
		yield return this.StartCoroutine( this.LoadUnitPanelAsync() );
		yield return this.StartCoroutine( this.LoadWindowPanelAsync() );
	}
	
	/// <summary>
	/// ユニットパネル非同期ロード
	/// </summary>
	/// <returns>The unit panel async.</returns>
	private System.Collections.IEnumerator LoadUnitPanelAsync()
	{
		// ロードが重複しないように、即座にフラグ変更。
		if ( ! this.isUnitPanelLoaded ) {
			// The flag is set before the message is sent, so a second click while loading is still
			// going on does not send the message again.
			this.isUnitPanelLoaded = true;
			Messenger.SendToListeners(new Message("EquipmentSubLoading.LoadUnitPanel", string.Empty));
		}
		yield return new WaitForSeconds(0.0f);
	}
	
	/// <summary>
	/// ウィンドウパネル非同期ロード
	/// </summary>
	/// <returns>The unit panel async.</returns>
	private System.Collections.IEnumerator LoadWindowPanelAsync()
	{
		if ( ! this.isWindowPanelLoaded ) {
			this.isWindowPanelLoaded = true;
			Messenger.SendToListeners(new Message("EquipmentSubLoading.LoadWindowPanel", string.Empty));
		}
		yield return new WaitForSeconds(0.0f);
	}

	#endregion // for LoadAsync
	
	#region utillity method

	/// <summary>
	/// Shows the message.
	/// </summary>
	/// <param name='isSuccess'>
	/// Is success.
	/// </param>
	/// <param name='errorCode'>
	/// Error code.
	/// </param>
	protected virtual void showMessage(bool isSuccess, string errorCode)
	{
		string prefixMessage=string.Empty;
		
		if(!isSuccess)
		{
			// The prefix is added only for a failed request. requestEquip calls this only on
			// failure, so the notice always starts with "FAILED! ".
			prefixMessage = "FAILED! ";
		}
		
		UITools.displayNoticeWindow(prefixMessage + errorCode);
	}

	protected virtual void InitUnitIconStatus()
	{
		// Without a unit list, there are no icons to update.
		if ( CommData.UnitList == null )
		{
			return;
		}
		foreach ( DataUnitList.DataUnitItem di in CommData.UnitList.unitItems.Values )
		{
			// Material units are shown as SELECTED so they cannot be picked. Every other unit is
			// reset to AVAILABLE.
			if ( di.isMaterial )
			{
				// unable to select material unit
				UnitListManager.SetUnitIconStatus(di, BtnUnitIconHandler.UnitIconStatus.SELECTED);
			}
			else
			{
				UnitListManager.SetUnitIconStatus(di, BtnUnitIconHandler.UnitIconStatus.AVAILABLE);
			}
		}
	}
	#endregion // utillity method

}
