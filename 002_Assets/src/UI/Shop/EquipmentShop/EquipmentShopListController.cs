/*
 * Rebuilds the shop's cell list in a coroutine while a connecting dialog is shown. It deletes
 * every old cell, creates one cell per sellable item wired to the buy controller, and queues each
 * cell for icon loading. After one frame it repositions the grid, sets scrolling and starts the
 * loader.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EquipmentShop
{
	public class EquipmentShopListController : MonoBehaviour
	{
		public	EquipmentShopListView		view;
		public	EquipmentShopBuyController 	buyController;
		public	EquipmentIconLoadQueue		loader;
		
		List<EquipmentShopCellHandler> shopequipcells;

		// リストを生成する
		public void GenerateList( List<DataEquipmentBase.EqptBase> sellableEquipmentList )
		{
			StartCoroutine( Generate(sellableEquipmentList) );
		}

		// 装備リストを生成する
		System.Collections.IEnumerator Generate( List<DataEquipmentBase.EqptBase> sellableEquipmentList )
		{
			MessageManager.Instance.SendToListeners( new Message( "Request.DisplayConnectingDialog", "true" ), null );
			yield return new WaitForSeconds(0.4f);

			// 古いセルを削除する
			while( view.listRoot.childCount > 0 )
			{
				Transform trans = view.listRoot.GetChild(0);
				// Detaching before Destroy drops childCount at once. Destroy alone is deferred to
				// the end of the frame, so without this the loop would never end.
				trans.parent = null;
				Destroy(trans.gameObject);
			}

			// 参照保持のために初期化する
			shopequipcells = new List<EquipmentShopCellHandler>();			

			// 新しくセルを生成する
			int max = sellableEquipmentList.Count;
			for(int i=0; i<max; i++)
			{
				var equipData 	 = sellableEquipmentList[i];
				var cell 		 = Instantiate(view.equipmentShopCellPrefab) as GameObject;
				var handler 	 = cell.GetComponent<EquipmentShopCellHandler>();
				handler.apply(equipData, CommData.MemberMe.item.money, CommData.MemberMe.item.diamond);
				shopequipcells.Add(handler);
				handler.OnSubmit = buyController.OnBuy;

				cell.GetComponent<UIDragCamera>().draggableCamera = view.viewportCamera;
				cell.transform.parent = view.listRoot;
				cell.transform.localScale = Vector3.one;

				loader.AddQueue(handler);
			}

			yield return null;

			view.listGrid.Reposition();
			// Four cells or fewer set the drag scale to zero, which turns off scrolling; more
			// cells allow vertical dragging only.
			view.viewportCamera.scale = view.listRoot.childCount <= 4 ? Vector3.zero : Vector3.up;
			loader.StartLoading();
			MessageManager.Instance.SendToListeners( new Message( "Request.DisplayConnectingDialog", "false" ), null );
		}
	}
}
