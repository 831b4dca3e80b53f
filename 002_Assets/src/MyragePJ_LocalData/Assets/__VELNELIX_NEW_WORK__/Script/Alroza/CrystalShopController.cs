/*
 * Handles item purchases in the crystal shop and the slide-in diamond item list. buyItem runs on
 * the DiamondShop.BuyItem message and checks whether the item can be bought. It then asks for
 * confirmation, queues the item's buy task followed by a member data refresh, and shows a result
 * notice. purchasedItem either forwards stored purchase data as receipt messages, or calls the
 * shop API, deducts the cost from the cached member data and shows a success notice. Listeners
 * registered in OnAwake are removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Velnelix.ServerAccess;
public class CrystalShopController : MessageBehaviour {
	public APICrystalShop APICrystalShop;
	public ModalWindowController modalWindowController;
	public GameObject confirmWindowPrefab;
	public GameObject noticeWindowPrefab;

	/// <summary>
	/// Member data captured at awake; updateDiamondRemain writes the new balance into it and saves
	/// it.
	/// </summary>
	private DataMemberMe dataMemberMe;

	public GameObject diamondItemList;

	protected override void OnAwake() {
		Messenger.RegisterListener(new Listener("DiamondShop.BuyItem", this.gameObject, "buyItem"));
		Messenger.RegisterListener(new Listener("DiamondShop.HideDiamondItemList", this.gameObject, "hideDiamondItemList"));
		dataMemberMe = CommData.MemberMe;
	}

	private void OnDestroy() {
		Messenger.RemoveListener("DiamondShop.BuyItem", this.gameObject);
		Messenger.RemoveListener("DiamondShop.HideDiamondItemList", this.gameObject);
	}

	private void onTransactionsRestored(bool success){
		Debug.Log("Transactions restored.");
	}

	private void onPurchased(PurchasableItem item) {
		Debug.Log("=====================\nPurchase OK: " + item.Id);
		Debug.Log(string.Format("{0} has now been purchased {1} times.", item.name, Unibiller.GetPurchaseCount(item)));
		DataDiamondShop.Item uploadedData = new DataDiamondShop.Item();
		uploadedData.item = item;
		StartCoroutine(purchasedItem(uploadedData));
	}

	private void onCancelled(PurchasableItem item) {
		Debug.Log("Purchase cancelled: " + item.Id);
	}

	private void onFailed(PurchasableItem item) {
		Debug.Log("Purchase failed: " + item.Id);
	}

	private IEnumerator purchasedItem(DataDiamondShop.Item item) {
		// A non-null store item means a store purchase: the stored purchase data is sent once for
		// each receipt Unibiller reports, and the API path below is skipped.
		if (null != item.item) {
			string key = "velnelix_playerprefs_key_parchase_data";
			string data = PlayerPrefs.GetString(key);
			if (string.IsNullOrEmpty(data)) {
				Debug.LogError("=============================================================\nError! Fail Purchase Product Id >> " + item.item.Id);
				yield break;
			}
			string receipt = data;
			string[] receipts = Unibiller.GetAllPurchaseReceipts(item.item);
			for (int i = 0; i < receipts.Length; ++i) {
				Messenger.SendToListeners(new ObjectMessage("DiamondShop.SendReceiptToServer", receipt));
			}
			yield break;
		}

		// The steps after the failure check run whether or not the API request succeeded.
		yield return StartCoroutine(APICrystalShop.request(new object[] { item.api }));
		if (!APICrystalShop.isSucceed) {
			Debug.LogWarning("buy item failed.");
			GlobalSystemDialogControl.CreateDialogContol(BuyItmeDialogConfirm, new GlobalSystemDialogControl.DialogData("confirm", "Buy Item Error"));
		}

		item.apiCallback(APICrystalShop.responseData);

		updateDiamondRemain(item);
		displaySuccessWindow(item);
	}

	private void buyDiamond(ObjectMessage objMsg) {
		Debug.Log("CrystalShopController#buyDiamond");
	}

	private void buyItem(ObjectMessage objMsg) {
		var item = (ShopItem)objMsg.obj;
		if (null == item) {
			Debug.LogWarning("missing buy item.");
			return;
		}

		// shopItem supplies the buy task, while the buyable check and all messages still come from
		// the item in the message.
		var shopItem = item;
		// Only items whose runtime type is exactly ShopItem are swapped for the first AllList
		// entry with the same itemName; subclasses keep their own instance.
		if ("ShopItem" == item.GetType().Name) {
			foreach (var tmpItem in ShopItem.AllList) {
				if (string.Compare(tmpItem.itemName, item.itemName) == 0) {
					Debug.Log("Duplicate " + tmpItem.itemName);
					shopItem = tmpItem;
					break;
				}
			}
		}

		var message = item.CheckBuyable();
		if (message.MessageName == Constants.Message.OK) {
			GameObject confirmWindow = Instantiate(confirmWindowPrefab) as GameObject;
			confirmWindow.GetComponent<ConfirmWindow>().SetMessage(item.confirmMessage);
			confirmWindow.GetComponent<ConfirmWindow>().okAction = delegate {
				// The buy task is queued ahead of Task.RefreshMemberMe, and the
				// CommonUI.UpdateInfo broadcast in Done reads CommData.MemberMe at that point.
				TaskRunner.instance.Enqueue(new GameObject[] {
					shopItem.buyTask,
					Task.RefreshMemberMe
				}).Done(() => {
					GameObject noticeWindow = Instantiate(noticeWindowPrefab) as GameObject;
					noticeWindow.GetComponent<NoticeWindow>().SetMessage(item.taskSuccessMessage);
					noticeWindow.GetComponent<NoticeWindow>().onClick = () => {
						Messenger.SendToListeners(new Message("ModalWindow.DismissCurrentWindow", string.Empty));
					};
					modalWindowController.PresentWindow(noticeWindow, ScreenBlockerOption.None);
					//update data memberme
					Messenger.SendToListeners(new ObjectMessage("CommonUI.UpdateInfo", CommData.MemberMe.item));
				}).Failed(errorCode => {
					GameObject noticeWindow = Instantiate(noticeWindowPrefab) as GameObject;
					// The not_enough_diamond code gets a shortage message built from the localized
					// currency name; any other code gets a generic purchase failure message.
					switch (errorCode) {
						case "not_enough_diamond":
							string diamond = Localization.instance.Get("money_type_crystal");
							noticeWindow.GetComponent<NoticeWindow>().SetMessage(diamond + "が足りません。");
							break;
						default:
							noticeWindow.GetComponent<NoticeWindow>().SetMessage("アイテムの購入に失敗しました。");
							break;
					}
					modalWindowController.PresentWindow(noticeWindow, ScreenBlockerOption.None);
				}).Run();
			};

			modalWindowController.PresentWindow(confirmWindow, ScreenBlockerOption.None);
		} else {
			// A non-OK check shows its MessageValue as the reason, and nothing is bought.
			GameObject noticeWindow = Instantiate(noticeWindowPrefab) as GameObject;
			noticeWindow.GetComponent<NoticeWindow>().SetMessage(message.MessageValue);
			modalWindowController.PresentWindow(noticeWindow, ScreenBlockerOption.None);
		}
	}

	private void BuyItmeDialogConfirm() {

	}

	private void displaySuccessWindow(DataDiamondShop.Item item) {
		WindowObject info = new WindowObject();
		info.title = string.Empty;
		info.content = item.generateSuccessMessage();
		Messenger.SendToListeners(new ObjectMessage("MessageBox.InitNotice", info));
		Messenger.SendToListeners(new ObjectMessage("MessageBox.DisplayNotice", "true"));
	}

	private void updateDiamondRemain(DataDiamondShop.Item item) {
		// Subtracts locally from the cached balance; for example, 120 diamonds minus a cost of 30
		// saves and broadcasts 90.
		int remain = dataMemberMe.item.diamond - item.diamondCost;
		dataMemberMe.item.diamond = remain;
		dataMemberMe.save();
		Messenger.SendToListeners(new Message("CommonUI.UpdateDiamond", dataMemberMe.item.diamond.ToString()));
	}

	public void displayDiamondItemList() {
		// Snaps the list to x = 800, then slides it to x = 0 over 0.2, keeping y and z.
		diamondItemList.transform.localPosition = new Vector3(800.0f, diamondItemList.transform.localPosition.y, diamondItemList.transform.localPosition.z);
		diamondItemList.transform.localPositionTo(0.2f, new Vector3(0.0f, diamondItemList.transform.localPosition.y, diamondItemList.transform.localPosition.z));
	}

	public void hideDiamondItemList() {
		// Slides back to x = 800, the start point used by displayDiamondItemList.
		diamondItemList.transform.localPositionTo(0.2f, new Vector3(800.0f, diamondItemList.transform.localPosition.y, diamondItemList.transform.localPosition.z));
	}
}
