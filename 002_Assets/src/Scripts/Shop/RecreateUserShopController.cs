/*
 * Runs the shop re-creation screen, which works like shop creation but costs 5 diamonds. The
 * player picks an element, then a shop type, then submits to a confirm window.
 * SendCreateShopRequest first checks the member's diamonds and either offers the diamond shop or
 * runs the MemberRecreateShop request. On success the profile takes the new element and type, 5
 * diamonds are taken from the cached member data, and both are saved before the move to the
 * basement scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RecreateUserShopController : MessageBehaviour {
	
	public List<GameObject> elementTypeButtons = new List<GameObject>();
	public List<GameObject> shopTypeButtons = new List<GameObject>();
	
	public UIButton submitButton;
	private GameObject selectedElementTypeButton;
	private GameObject selectedShopTypeButton;
	private MemberRecreateShop memberRecreateShop;
	public UILabel shopType;
	public ModalWindowController modalWindowController;
	public GameObject confirmWindow;
	public GameObject successWindow;
	
	public Constants.ShopType selectedShopTypeName
	{
		get{
			// The first shop type button means Weapon; any other button, or no selection, reads as
			// Armor.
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
		// Without a MemberRecreateShop component sendRequest does nothing, though the diamond
		// check still runs.
		memberRecreateShop = GetComponent<MemberRecreateShop>();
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
	
		foreach(GameObject etb in elementTypeButtons)
		{
			// Each delegate carries its own button in the context so the shared handlers know
			// which button sent the click.
			Hashtable context = new Hashtable()
			{ { "sender", etb } };
			etb.GetComponent<UIButton>().onClick.Add( new EventDelegate( this, "OnClickElementTypeButton", context ) ); 
		}
		
		foreach(GameObject stb in shopTypeButtons)
		{
			Hashtable context = new Hashtable()
			{ { "sender", stb } };
			stb.GetComponent<UIButton>().isEnabled = false;
			
			stb.GetComponent<UIButton>().onClick.Add( new EventDelegate( this, "OnClickEquipmentButton", context ) );
			// selectedShopTypeButton is still null here, so each button gets UpdateColor(false,
			// true) and shows its disabled colour at once.
			stb.GetComponent<UIButton>().UpdateColor(stb == selectedShopTypeButton ? true : false, true);
		}
		
		Messenger.SendToListeners(new Message("CommonUI.DisplayTopUI", "false"));
		
		submitButton.isEnabled = false;

		foreach(var b in elementTypeButtons)
		{
			// All element icons start white, and a pick then greys out the others.
			b.GetComponentInChildren<UITexture>().color = Color.white;
		}
	}
	
	public void OnClickElementTypeButton(Hashtable context)
	{
		GameObject go = context["sender"] as GameObject;
		
		selectedElementTypeButton = go;
		
		foreach(GameObject b in elementTypeButtons)
		{
			b.GetComponentInChildren<UITexture>().color = (b == selectedElementTypeButton) 
				? Color.white
					: Color.gray;
		}
		
		// Any element pick makes every shop type button clickable.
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
				b.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "btn_skip";
			}
		}
		
		// Submit opens only after a shop type is picked, and shop types open only after an element
		// is picked, so OnSubmit and sendRequest can use both picks.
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
		
		// E.g. Water with Weapon gives sc_basement_water_weapon.
		shopType.text = Localization.instance.Get("sc_basement_" + elementType + "_" + itemType);
		
		modalWindowController.PresentWindow(confirmWindow);
	}
	
	public void SendCreateShopRequest()
	{
		// With fewer than 5 diamonds, e.g. 3, a confirm box offers the diamond shop instead and no
		// request is sent.
		if(CommData.MemberMe.item.diamond < 5)
		{
			new MessageBox.Confirm()
			{
				contentLabel = Localization.instance.Get("Sc_quest_story_ST_crystal_msg"),
				confirmButtonLabel = Localization.instance.Get("Sc_quest_story_ST_button_crystal_buy"),
				OnConfirmButtonTweenFinished = delegate(){
					ViewDiamondItemList.ShowDiamondShow(false, null);
				}
			}.Display();

			return;
		}

		StartCoroutine(sendRequest());
	}
	
	IEnumerator sendRequest()
	{
		if(memberRecreateShop != null)
		{
			yield return StartCoroutine( memberRecreateShop.request( 
				new object[] {
					selectedElementTypeButton.GetComponent<ElementButtonHandler>().elementType,
					selectedShopTypeId
				} ) );
			if(memberRecreateShop.success)
			{
				CommData.myProfileShow.item.member.shop_element_type = selectedElementTypeButton.GetComponent<ElementButtonHandler>().elementType.ToString();
				// Stores the shop type as its integer value, written as text.
				CommData.myProfileShow.item.member.shop_type = ((int)selectedShopTypeId).ToString();
				CommData.myProfileShow.save( null );
				
				// The 5-diamond charge is applied to the cached member only after the request
				// reports success, e.g. 12 diamonds become 7.
				CommData.MemberMe.item.diamond -= 5;
				CommData.MemberMe.save( null );
				
				new MessageBox.Notice()
				{
					contentLabel = Localization.instance.Get("sc_createshop_succeed"),
					duringTime = 1.5f,
				}.Display();
				
				// Waits out the 1.5-second notice plus 0.3 seconds before changing scene.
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
