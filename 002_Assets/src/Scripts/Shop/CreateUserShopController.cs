/*
 * Runs the shop creation screen. The player picks an element button, then a shop type button, then
 * submits to a confirm window. A confirmed request that succeeds saves the choice to the profile
 * and leaves for the basement scene. Start hooks every button to a shared handler through a
 * Hashtable that names the sender, and keeps the shop type buttons and submit disabled so the
 * picks come in that order. OnSubmit only fills the confirm label, and SendCreateShopRequest runs
 * the MemberCreateShop request as a coroutine that reacts only on success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreateUserShopController : MessageBehaviour {

	public List<GameObject> elementTypeButtons = new List<GameObject>();
	public List<GameObject> shopTypeButtons = new List<GameObject>();
	
	public UIButton submitButton;
	private GameObject selectedElementTypeButton;
	private GameObject selectedShopTypeButton;
	private MemberCreateShop wwwCreateShop;
	public UILabel shopType;
	public ModalWindowController modalWindowController;
	public GameObject confirmWindow;
	public GameObject successWindow;
	
	public Constants.ShopType selectedShopTypeName
	{
		get{
			// Only the first shop type button means Weapon; any other button, or no selection,
			// reads as Armor.
			return (selectedShopTypeButton == shopTypeButtons[0]) ? Constants.ShopType.Weapon : Constants.ShopType.Armor;
		}
	}
	
	public Constants.ShopType selectedShopTypeId
	{
		get{
			return (selectedShopTypeButton == shopTypeButtons[0]) ? Constants.ShopType.Weapon : Constants.ShopType.Armor;
		}
	}
	
	/********************************************************
	 * functions override from parent
	 */
	protected override void OnAwake()
	{
		// If there is no MemberCreateShop component this stays null, and sendRequest then does
		// nothing.
		wwwCreateShop = GetComponent<MemberCreateShop>();
	}
	
	/********************************************************
	 * functions/events of MonoBehaviour
	 */
	void OnDestroy()
	{
		unregisterListener();
	}

	void registerListener()
	{

	}
	
	void unregisterListener()
	{

	}

	// use this for initialization
	void Start () {
	
		foreach(var etb in elementTypeButtons)
		{

			// The context carries the button itself so that one shared handler can tell which
			// button was clicked.
			var context = new Hashtable()
			{ { "sender", etb } };
			etb.GetComponent<UIButton>().onClick.Add( new EventDelegate( this, "OnClickElementTypeButton", context ) ); 

		}

		foreach(var stb in shopTypeButtons)
		{
			var context = new Hashtable()
			{ { "sender", stb } };
			stb.GetComponent<UIButton>().isEnabled = false;

			stb.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "btn_gray";

			stb.GetComponent<UIButton>().onClick.Add( new EventDelegate( this, "OnClickEquipmentButton", context ) );
		}
	
		submitButton.isEnabled = false;

		// Asks listeners to hide the common top UI.
		Messenger.SendToListeners(new Message("CommonUI.DisplayTopUI", "false"));
	}

	public void OnClickElementTypeButton(Hashtable context)
	{
		GameObject go = context["sender"] as GameObject;
		
		selectedElementTypeButton = go;
		
		foreach( var b in elementTypeButtons )
		{
			b.GetComponentInChildren<UITexture>().color = (b == selectedElementTypeButton) 
				? Color.white
				: Color.gray;
		}

		// Every shop type button becomes clickable once any element is picked.
		foreach(var stb in shopTypeButtons)
		{
			if(selectedShopTypeButton != null)
			{
				stb.GetComponent<UIButton>().isEnabled = true;
			}
			else
			{
				stb.GetComponent<UIButton>().isEnabled = true;
			}
		}
	}
	
	public void OnClickEquipmentButton(Hashtable context)
	{
		GameObject go = context["sender"] as GameObject;
		
		selectedShopTypeButton = go;
		
	foreach( var b in shopTypeButtons )
	{
		if(b != selectedShopTypeButton)
		{
			b.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "btn_gray";
		}
		else
		{
			// The chosen type shows the btn_skip background and all the others show btn_gray.
			b.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "btn_skip";
		}
	}
	// Submit opens only after a shop type is picked, and that in turn needs an element, so
	// OnSubmit and sendRequest can read both selections.
	submitButton.isEnabled = true;
}
	
	public void OnSubmit()
	{
		string itemType = string.Empty;
		string elementType = string.Empty;
		
		switch(selectedShopTypeName)
		{
		case Constants.ShopType.Armor:
			itemType = "protector";
			break;
		case Constants.ShopType.Weapon:
			itemType = "weapon";
			break;
		}
		
		switch((Constants.ElementType)selectedElementTypeButton.GetComponent<ElementButtonHandler>().elementType)
		{
		case Constants.ElementType.Water:
			elementType = "water";
			break;
		case Constants.ElementType.Wind:
			elementType = "wind";
			break;
		case Constants.ElementType.Flame:
			elementType = "fire";
			break;
		case Constants.ElementType.Earth:
			elementType = "earth";
			break;
		case Constants.ElementType.Rainbow:
			elementType = "rainbow";
			break;
		}

		// Builds the localisation key from both picks, e.g. Flame with Armor gives
		// sc_basement_fire_protector; an element with no matching case leaves that part empty.
		shopType.text = Localization.instance.Get("sc_basement_" + elementType + "_" + itemType);

		modalWindowController.PresentWindow(confirmWindow);
	}
	
	public void SendCreateShopRequest()
	{
		StartCoroutine(sendRequest());
	}
	
	IEnumerator sendRequest()
	{
		if(wwwCreateShop != null)
		{
			yield return StartCoroutine( wwwCreateShop.request( 
				new object[] {
					selectedElementTypeButton.GetComponent<ElementButtonHandler>().elementType,
					selectedShopTypeId
				} ) );
			if(wwwCreateShop.success)
			{
				// On success the cached profile takes the element value and the integer value of
				// the shop type as text, and is then saved.
				CommData.myProfileShow.item.member.shop_element_type = selectedElementTypeButton.GetComponent<ElementButtonHandler>().elementType.ToString();
				CommData.myProfileShow.item.member.shop_type = ((int)selectedShopTypeId).ToString();
				CommData.myProfileShow.save( null );
				
				new MessageBox.Notice()
				{
					contentLabel = Localization.instance.Get("sc_createshop_succeed"),
					duringTime = 1.5f,
				}.Display();

				// Waits the notice's 1.5 seconds plus 0.3 seconds before changing scene.
				yield return new WaitForSeconds(1.5f + 0.3f);

				GoToNextScene();
			}
		}
	}

	public void GoToNextScene()
	{
		Messenger.SendToListeners( new Message( "Scene.ChangeWithLeaveAnimation", "sc_basement" ) );
	}
}
