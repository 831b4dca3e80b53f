/*
 * Fills one shop item row from either a DataDiamondShop.Item through initContent or a ShopItem
 * through applyData. Both paths write the icon, name, description and cost to the widgets and
 * disable the buy button when the member has too few diamonds. buyItem broadcasts shopItem, which
 * only applyData sets, and OnDestroy disposes of it.
 */
using UnityEngine;

/*
 * 각 아이템 탭에서 스크롤뷰에 붙어서 보여질 각각의 아이템 프리팹이다.
 * 
 * 아이템 프리팹의 Content 형태를 담당한다.
 * 상점끼리 아이템의 데이터가 다를 수있어서 데이터가 채워지는 부분을 분리 시킨다.
 */
public class CSItemContentHandler : MessageBehaviour {
	public StateIconHandler icon;
	public UILabel itemName;
	public UILabel itemIntroduce;
	public UILabel diamondCost;
	public UIButton buyItemButton;
	
	public GameObject confirmWindowPrefab;
	public GameObject noticeWindowPrefab;
	
	[HideInInspector]
	public string api;

	[HideInInspector]
	public DataDiamondShop.Item dataItem;
	[HideInInspector]
	public ShopItem shopItem;

	DataMemberMe dataMemberMe;
	
	void Start()
	{
		dataMemberMe = CommData.MemberMe;
	}

	void OnDestroy()
	{
		if(shopItem != null)
		{
			shopItem.Dispose();
		}
	}

	public void initContent(DataDiamondShop.Item dItem)
	{
		dataItem = dItem;
		
		setItemIcon(dataItem.itemIconCode);
		setItemName(dataItem.itemName);
		setItemIntroduce(dataItem.itemIntroduce);
		setAPIURL(dataItem.api);
		setItemCost(dataItem.diamondCost);
		
		setBuyItemButtonEnable(dataItem.diamondCost);
	}
	
	public void applyData( ShopItem si )
	{
		shopItem = si;
		
		setItemIcon( shopItem.itemIconCode );
		setItemName( shopItem.itemName );
		setItemIntroduce( shopItem.itemDescription );
		setItemCost( shopItem.diamondCost );
		
		setBuyItemButtonEnable( shopItem.diamondCost );
	}
	
	void setItemIcon(string iconCode)
	{
		// An empty or null code leaves the current icon state unchanged.
		if(!string.IsNullOrEmpty(iconCode))
		{
			icon.currentStateKey = iconCode;
		}
	}
	
	void setItemName(string itemName)
	{
		this.itemName.text = itemName;
	}
	
	void setItemIntroduce(string introduce)
	{
		itemIntroduce.text = introduce;
	}
	
	void setAPIURL(string apiURL)
	{
		api = apiURL;
	}
	
	void setItemCost(int cost)
	{
		diamondCost.text = cost.ToString();
	}
	
	void setBuyItemButtonEnable(int diamondCost)
	{
		// dataMemberMe is set in Start, so content filled before Start runs leaves the button as
		// it was.
		if(dataMemberMe == null)
		{
			return;
		}
		
		// The button is only ever disabled here, e.g. with 3 diamonds against a cost of 5, and
		// nothing in this class enables it again.
		if(dataMemberMe.item.diamond < diamondCost)
		{
			buyItemButton.isEnabled = false;
			buyItemButton.UpdateColor(false, true);
		}
	}

	public void buyItem()
	{
		Messenger.SendToListeners(new ObjectMessage("DiamondShop.BuyItem", shopItem));
	}
}
