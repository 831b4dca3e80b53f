using UnityEngine;
using System;
using System.Collections;
using Velnelix.ServerAccess;

/// <summary>
/// 魔法石(クリスタル)購入リスト画面
/// </summary>
public class ViewDiamondItemList : MessageBehaviour {
	private const string PREFAB_PATH = "Prefab/common/DiamondShop";
	private const string VIEW_NAME = "Diamond Shop";

	/// <summary>魔法石セルの並び</summary>
	public UIGrid itemGrid;
	/// <summary>魔法石セル(DiamondItemCellHandler)</summary>
	public GameObject itemCellPrefab;
	/// <summary>購入処理</summary>
	public PurchaseController purchaseController;
	/// <summary>閉じるボタン</summary>
	public GameObject closeButton;

	private Action onClosed;

	/// <summary>
	/// 魔法石購入リストを表示する
	/// </summary>
	/// <param name="option">呼び出し側の指定(この画面の動作には影響しない)</param>
	/// <param name="onClosed">画面を閉じた後に呼ぶ</param>
	public static void ShowDiamondShow(bool option, Action onClosed = null) {
		GameObject view = Instantiate(Resources.Load(PREFAB_PATH)) as GameObject;
		view.name = VIEW_NAME;
		view.GetComponent<ViewDiamondItemList>().onClosed = onClosed;
	}

	protected override void OnAwake() {
		Messenger.RegisterListener(new Listener("DiamondShop.InitializedBiller", gameObject, "OnBillerInitialized"));
	}

	private void OnDestroy() {
		Messenger.RemoveListener("DiamondShop.InitializedBiller", gameObject);
	}

	private void Start() {
		UIEventListener.Get(closeButton).onClick = OnCloseButtonClicked;
		if (PurchaseController.isInitialized && itemGrid.transform.childCount == 0) {
			GenerateList();
		}
	}

	private void OnBillerInitialized(Message m) {
		if (bool.Parse(m.MessageValue)) {
			GenerateList();
		}
	}

	private void GenerateList() {
		foreach (PurchasableItem item in Unibiller.AllPurchasableItems) {
			PurchasableItem purchaseItem = item;
			GameObject cell = NGUITools.AddChild(itemGrid.gameObject, itemCellPrefab);
			DiamondItemCellHandler handler = cell.GetComponent<DiamondItemCellHandler>();
			handler.SetData(purchaseItem);
			UIEventListener.Get(handler.buyButton.gameObject).onClick = go => purchaseController.PurchaseItem(purchaseItem);
		}
		itemGrid.Reposition();
	}

	private void OnCloseButtonClicked(GameObject go) {
		StartCoroutine(Close());
	}

	/// <summary>
	/// 購入後の魔法石数を取り直してから閉じる
	/// </summary>
	private IEnumerator Close() {
		APIMemberMe apiMemberMe = gameObject.AddComponent<APIMemberMe>();
		apiMemberMe.updateCommonInfo = true;
		yield return StartCoroutine(apiMemberMe.request());

		if (onClosed != null) {
			onClosed();
		}
		Messenger.SendToListeners(new Message("ViewDiamondItemList.Closed", string.Empty));
		Destroy(gameObject);
	}
}
