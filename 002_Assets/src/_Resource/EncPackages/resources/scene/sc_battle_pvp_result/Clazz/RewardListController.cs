/*
 * Builds the honor list of reward tiers. When the "BattlePvpHonorList.StateChanged" message
 * reports Init, it first requests any reward units missing from the unit cache. It then stacks one
 * RewardView card per named honor item down the list. Each card shows the tier name, the battle
 * points needed, and a column of reward entries with separator lines between them. Entry lists,
 * content offsets and card heights all come from the same GetDataContents rules, so a card's
 * reserved height matches what is drawn in it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace BattlePvpHonorList
{
	public class RewardListController : MonoBehaviour 
	{
		/// <summary>
		/// Height of one reward entry. Entries are separated by LINE_HIGHT pixels, so each step
		/// down the column is 78.
		/// </summary>
		private const int CONTENT_HEIGHT = 74;
		private const int LINE_HIGHT = 4;
		private const string TEST_UNIT = "1";
		
		public RewardListView view;
		 
		protected int contentAmount;
	    protected List<DataContent> listDataContent;
	    protected Dictionary<int, RewardView> listRewardView;
	    protected ShowUnit apiShowUnit;
		
		protected List<ContentUnitContainer> listContentUnit;
		
		private void Awake()
		{
			listDataContent = new List<DataContent>();
			listRewardView = new Dictionary<int, RewardView>();
			listContentUnit = new List<ContentUnitContainer>();
			
			MessageManager.Register("BattlePvpHonorList.StateChanged", gameObject, new Listener.Callback(HdrOnStateChanged));
			// The ShowUnit component must be on this GameObject; its success callback carries the
			// flow on into InitView.
			apiShowUnit = GetComponent<ShowUnit>();
			apiShowUnit.extendSucceededCallBack += OnShowUnitSuccess;
		}
		
		private void OnDestroy()
		{
			MessageManager.Remove("BattlePvpHonorList.StateChanged", gameObject);
		}
		
		/// <summary>
		/// Passed through RewardListView.Create as the callback's data: the honor item plus the Y
		/// offset reserved for its card.
		/// </summary>
		public class DataReward
		{
			public DataMasterHonorList.Item honorListItem;
			public int posY;
		}
		
		/// <summary>
		/// One reward entry: its view type, its payload (an amount, or a code or id string), and
		/// its offset inside the card's content list.
		/// </summary>
		public class DataContent
		{
			public ContentListView.ContentType type;
			public object data;
			public float posY;
		}
		
		/// <summary>
		/// Wrapper around the entry list built for one honor item.
		/// </summary>
		public class ListDataContent
		{
			public List<RewardListController.DataContent> list;
			
			public ListDataContent()
			{
				list = new List<RewardListController.DataContent>();
			}
		}
		
		public class ContentUnitContainer
		{
			public ContentUnitView view;
			public object data;
		}

	    private void HdrOnStateChanged(Message msg)
	    {
	        string state = msg.MessageValue as string;
	        // Any other state name is ignored.
	        if (state == BattlePvpHonorListManager.State.Init.ToString()) {
	            GetRewardUnitData();
	        }
	    }
	    
	    private IEnumerator InitView()
		{
			int curPosY = 0;
			
			List<DataMasterHonorList.Item> listHonorListItem = new List<DataMasterHonorList.Item>(CommData.HonorList.items.Values);
			
			foreach (DataMasterHonorList.Item item in listHonorListItem) {
				// Items without a name get no card and take no space.
				if (string.IsNullOrEmpty(item.name)) {
					continue;
				}
				
				DataReward dataReward = new DataReward();
				dataReward.honorListItem = item;
				dataReward.posY = curPosY;
				
				// The Y offset travels inside dataReward, so each card is placed by its own
				// callback no matter when it is created.
				view.Create(OnCreateViewCallback, dataReward);
				// Cards are stacked with a 6-pixel gap. For example, a first card with two rewards
				// is 216 high, so the second card starts at -222.
				curPosY -= (CalcHonorListItemHeight(item) + 6);
			}
			
			yield return new WaitForSeconds(0);
		}
		
		private void OnCreateViewCallback(RewardView rewardView, object data)
		{
			DataReward dataReward = (DataReward)data;
			
			// Each template takes one argument: the tier name here, and the tier's pvp_exp
			// requirement on the next line.
			rewardView.labelHonorName.text = string.Format(Localization.instance.Get("sc_battle_pvp_honor_list_honor_name"), dataReward.honorListItem.name);
			rewardView.labelNeededBattlePoint.text = string.Format(Localization.instance.Get("sc_battle_pvp_honor_list_needed_battle_point"), dataReward.honorListItem.pvp_exp);
			
			// Rebuilds the same entry list that sized this card's slot in InitView, so the
			// contents and the height agree.
			ListDataContent listDataContent = GetDataContents(dataReward.honorListItem);
			CreateContentViews(rewardView, listDataContent);
			SetUpRewardBackground(rewardView, listDataContent);
			
			// Moves the card to the offset that InitView reserved for it.
			UITools.changeLocalPosY(rewardView.gameObject, dataReward.posY);
			
			// Puts the whole card, including the content views just created, onto its parent's
			// layer.
			UITools.ChangeLayersRecursively(rewardView.transform, rewardView.transform.parent.gameObject.layer);
			rewardView.name = "RewardView " + dataReward.honorListItem.honor_level;
		}
		
		private void OnCreateContentCallback(ContentBaseView contentBaseView, object data)
		{
			DataContent dataContent = (DataContent)data;
			
			// Money reuses the diamond view with a swapped icon, while weapon, armor and accessory
			// share the equipment setup. A type with no case here is only positioned.
			switch (dataContent.type)
			{
				case ContentListView.ContentType.Crystal :
					SetUpContentDiamond((ContentDiamondView) contentBaseView, dataContent);
					break;
				case ContentListView.ContentType.Money :
					SetUpContentMoney((ContentDiamondView) contentBaseView, dataContent);
					break;
				case ContentListView.ContentType.Unit :
					SetUpContentUnit((ContentUnitView) contentBaseView, dataContent);
					break;
				case ContentListView.ContentType.Weapon :
				case ContentListView.ContentType.Armor :
				case ContentListView.ContentType.Accessory :
					SetUpContentEqpt((ContentEqptView) contentBaseView, dataContent);
					break;
			}
			
			UITools.changeLocalPosY(contentBaseView.gameObject, dataContent.posY);
		}
		
		private void OnCreateSeperateLineCallback(GameObject gameObj, object data)
		{
			// data is the boxed int produced by CalcSeperateLinePosY.
			UITools.changeLocalPosY(gameObj, (int)data);
		}
		
		private void SetUpContentDiamond(ContentDiamondView diamondView, DataContent data)
		{
			// data holds the crystal amount as a boxed int, set by GetDataContents.
			diamondView.labelName.text = string.Format(Localization.instance.Get("sc_battle_pvp_honor_list_crystal"), (int)data.data);
		}
		
		private void SetUpContentMoney(ContentDiamondView diamondView, DataContent data)
		{
			// The diamond view's icon is swapped to the money sprite, and MakePixelPerfect resizes
			// it to fit.
			diamondView.spriteIcon.spriteName = "icon_money";
			diamondView.spriteIcon.MakePixelPerfect();
			diamondView.labelName.text = string.Format(Localization.instance.Get("sc_battle_pvp_honor_list_money"), (int)data.data);
		}
		
		private void SetUpContentUnit(ContentUnitView unitView, DataContent data)
		{
			// Reads the unit from the cache. GetRewardUnitData requests reward units missing from
			// the cache before InitView runs, which is why this lookup comes after that request.
			DataUnitBase unit = CommCtrl.cacheUnit.Get((string) data.data);
			unitView.labelName.text = unit.unit_name;
		    unitView.rarityView.Create(unit.rarity);
		    // The icon goes at the same offset as equipment images, at 0.7 scale, and its layer is
		    // set when it arrives.
		    UnitIconRuntimePool.GetUnitIcon(unit.unit_id, unit.unit_level.ToString(), unitView.transform, new Vector3(-128, -36, 0), new Vector3(0.7f, 0.7f, 0.7f), (icon) => {
		        UnitIconCreatedCallback(icon);
		    });
		}
		
        void UnitIconCreatedCallback(Transform unitIcon)
        {
		    // Moves the icon and all its children onto its parent's layer.
		    UITools.ChangeLayersRecursively(unitIcon, unitIcon.parent.gameObject.layer);
        }
		
		private void SetUpContentEqpt(ContentEqptView eqptView, DataContent data)
		{
			// The layer is applied to the entry now and again once setImage has finished; the
			// second pass uses this controller's layer.
			UITools.ChangeLayersRecursively(eqptView.transform, eqptView.transform.parent.gameObject.layer);
			
			eqptView.labelName.text = CommData.eqptList.getDataByCode((string) data.data).name;
			
			StartCoroutine(SetUpEqptImage(eqptView, (string) data.data));
		}
		
		private IEnumerator SetUpEqptImage(ContentEqptView eqptView, string eqptCode)
		{
			// Positioned and scaled before the image is loaded, then the coroutine waits for
			// setImage to finish before the second layer pass.
			eqptView.eqptImgHandler.transform.localPosition = new Vector3(-128, -36, 0);
			eqptView.eqptImgHandler.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
			
			yield return StartCoroutine(eqptView.eqptImgHandler.setImage(eqptCode));
			
			UITools.ChangeLayersRecursively(eqptView.transform, gameObject.layer);
		}
		
		private void SetUpRewardBackground(RewardView rewardView, ListDataContent listDataContent)
		{
			// Uses the same height formula that InitView used to reserve space for this card.
			rewardView.spriteBackground.height = CalcHonorListItemHeight(listDataContent);
			
			// A tier with no rewards shows only its header: the divider and content area are
			// hidden, and the height is 56.
			if (listDataContent.list.Count <= 0)
			{
				rewardView.spriteMainLine.gameObject.SetActive(false);
				rewardView.contentArea.SetActive(false);
			}
			else
			{
				rewardView.spriteMainLine.gameObject.SetActive(true);
				rewardView.contentArea.SetActive(true);
			}
		}

		private void CreateContentViews(RewardView rewardView, ListDataContent listDataContent)
		{
			for (int i = 0; i < listDataContent.list.Count; i++)
			{
				DataContent dataContent = listDataContent.list[i];
				rewardView.contentListView.Create(dataContent.type, OnCreateContentCallback, dataContent);
			}
			
			// Separators go between entries only, starting at index 1, so n entries get n-1 lines.
			// For example, three entries put lines at -74 and -152.
			for (int i = 1; i < listDataContent.list.Count; i++)
			{
				int linePosY = CalcSeperateLinePosY(i);
				rewardView.contentListView.CreateSeperateLine(OnCreateSeperateLineCallback, linePosY);
			}
		}
		
		private ListDataContent GetDataContents(DataMasterHonorList.Item honorListItem)
		{
			ListDataContent listDataContent = new ListDataContent();
			
			// Entries are added in a fixed order: crystal, money, unit, weapon, armor, accessory.
			// Each takes its offset from the count so far, so the rewards that are present pack
			// together with no gaps. For example, a tier with money alone puts it at 0, not -78.
			if (honorListItem.rewards.diamond > 0)
			{
				DataContent dataContent = new DataContent();
				dataContent.type = ContentListView.ContentType.Crystal;
				dataContent.data = honorListItem.rewards.diamond;
				dataContent.posY = CalcContentPosY(listDataContent.list.Count);
				
				listDataContent.list.Add(dataContent);
			}
			
			if (honorListItem.rewards.money > 0)
			{
				DataContent dataContent = new DataContent();
				dataContent.type = ContentListView.ContentType.Money;
				dataContent.data = honorListItem.rewards.money;
				dataContent.posY = CalcContentPosY(listDataContent.list.Count);
				
				listDataContent.list.Add(dataContent);
			}
			
			if (!string.IsNullOrEmpty(honorListItem.rewards.unit_id))
			{
				DataContent dataContent = new DataContent();
				dataContent.data = honorListItem.rewards.unit_id;
				dataContent.posY = CalcContentPosY(listDataContent.list.Count);
				
				listDataContent.list.Add(dataContent);
			}
			
			if (!string.IsNullOrEmpty(honorListItem.rewards.weapon_code))
			{
				DataContent dataContent = new DataContent();
				dataContent.type = ContentListView.ContentType.Weapon;
				dataContent.data = honorListItem.rewards.weapon_code;
				dataContent.posY = CalcContentPosY(listDataContent.list.Count);
				
				listDataContent.list.Add(dataContent);
			}
			
			if (!string.IsNullOrEmpty(honorListItem.rewards.armor_code))
			{
				DataContent dataContent = new DataContent();
				dataContent.type = ContentListView.ContentType.Armor;
				dataContent.data = honorListItem.rewards.armor_code;
				dataContent.posY = CalcContentPosY(listDataContent.list.Count);
				
				listDataContent.list.Add(dataContent);
			}
			
			if (!string.IsNullOrEmpty(honorListItem.rewards.accessory_code))
			{
				DataContent dataContent = new DataContent();
				dataContent.type = ContentListView.ContentType.Accessory;
				dataContent.data = honorListItem.rewards.accessory_code;
				dataContent.posY = CalcContentPosY(listDataContent.list.Count);
				
				listDataContent.list.Add(dataContent);
			}
			
			return listDataContent;
		}

		private void GetRewardUnitData()
        {
			List<string> listUnitId = new List<string>();
			
			List<DataMasterHonorList.Item> listHonorListItem = new List<DataMasterHonorList.Item>(CommData.HonorList.items.Values);
			
		    //Get unit id
		    foreach (DataMasterHonorList.Item item in listHonorListItem) {
			    string unit_id = item.rewards.unit_id;
			    
				// Each unit id is requested once, and only when it is not already cached.
				if (string.IsNullOrEmpty(unit_id) == false && listUnitId.Contains(unit_id) == false && CommCtrl.cacheUnit.IsContains(unit_id) == false) {
					listUnitId.Add(unit_id);
				}
			}
			
			// With nothing to fetch, the success handler runs directly, so the list is built
			// either way.
			if (listUnitId.Count > 0) {
			    StartCoroutine(apiShowUnit.request(listUnitId.ToArray()));
			} else {
			    StartCoroutine(OnShowUnitSuccess(null));
			}
		}
		
		private IEnumerator OnShowUnitSuccess(ResponseData respData)
		{
		    // The response data is not used; this only starts building the list.
		    StartCoroutine(InitView());
			
			yield return new WaitForSeconds(0);
		}
		
		private int CalcContentPosY(int contentIndex)
		{
			// The offset of entry i is -(74 + 4) * i, which gives 0, -78 and -156 for the first
			// three entries.
			int result = 0;
			result -= (CONTENT_HEIGHT * contentIndex);
			
			if (contentIndex > 0)
			{
				result -= (LINE_HIGHT * contentIndex);
			}
			
			return result;
		}
		
		private int CalcSeperateLinePosY(int contentIndex)
		{
			int result = CalcContentPosY(contentIndex);
			// Four pixels higher than the entry at the same index, so -74 for index 1.
			result += 4;
			
			return result;
		}
		
		private int CalcHonorListItemHeight(DataMasterHonorList.Item honorListItem)
		{
			ListDataContent listDataContent = GetDataContents(honorListItem);
			return CalcHonorListItemHeight(listDataContent);
		}
		
		private int CalcHonorListItemHeight(ListDataContent listDataContent)
		{
			// Returns 56 for a tier with no rewards. Otherwise it is a 64 header plus 74 per entry
			// plus 4 between entries, so 2 entries give 64 + 148 + 4 = 216.
			if (listDataContent.list.Count <= 0)
			{
				return 56;
			}
			else
			{
				return (64 + (CONTENT_HEIGHT * listDataContent.list.Count) + (LINE_HIGHT * (listDataContent.list.Count - 1)));
			}
		}
	}
}
