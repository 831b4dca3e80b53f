/*
 * Builds the crystal shop screen. On start it hides the shared header and shows the player's
 * crystal count, which it keeps current through the CommonUI.UpdateInfo message. It then clears
 * the pool and, in a coroutine, spawns one list row per shop type. Each row gets its data from a
 * Commodity entry and starts its own purchase when clicked.
 */
using UnityEngine;
using System.Collections;
using Mall;
using PathologicalGames;
using System.Collections.Generic;
using System;
using System.Reflection;

namespace Mall {
	
	public class ShoppingMallController : MonoBehaviour
	{
		/// <summary>
		/// The pool and the prefab inside it are looked up by these names through PoolManager.
		/// </summary>
		private const string POOL_NAME = "Shopping Mall";
		private const string LIST_NAME = "Mall List Commodity";
		public Transform rootItemList;
		public UIGrid uiGrid;
		public UILabel labelCrystal;
		public Transform listCamera;

		void Start()
		{
			//ヘッダーを非表示
			MessageManager.Instance.SendToListeners(new Message("Scene.TopCommonUIActive", "false"));
			
			MessageManager.Instance.RegisterListener(new Listener("CommonUI.UpdateInfo", this.gameObject, "UpdateMemberInfo"));
			// Called once directly so the label is filled before any update message arrives.
			UpdateMemberInfo(null);
			
			// Despawns rows left in the pool so the list is rebuilt from scratch on each Start.
			PoolManager.Pools[POOL_NAME].DespawnAll();

			StartCoroutine(generateShopItemList(rootItemList, uiGrid));
		}

		private void UpdateMemberInfo(ObjectMessage msg)
		{
			labelCrystal.text = CommData.MemberMe.item.diamond.ToString();
		}

	    protected IEnumerator generateShopItemList(Transform listRoot,UIGrid gridController)
	    {
			
			UIDraggableCamera dragCamera = listCamera.GetComponent<UIDraggableCamera>();
			
			ShopType[] arryShop = Enum.GetValues(typeof(ShopType)) as ShopType[];
			
	        foreach(var st in arryShop)
	        {
	           // Reflection maps each enum member to the static Commodity property of the same
	           // name, e.g. ShopType.StaminaRecovery reads Commodity.StaminaRecovery. A member
	           // with no such property leaves propInfo null, and this step then throws.
	           PropertyInfo propInfo = typeof (Commodity).GetProperty(st.ToString ());
					Commodity c = propInfo.GetValue (null, null) as Commodity;
					Transform list = PoolManager.Pools [POOL_NAME].Spawn (LIST_NAME, rootItemList);
					list.transform.localPosition = Vector3.zero;
					
					// Lets a drag on the row scroll the list camera.
					UIDragCamera dragCompoment = list.gameObject.AddComponent<UIDragCamera>();
					dragCompoment.draggableCamera = dragCamera;
					
					MallListHandler handler = list.GetComponent<MallListHandler> ();
					handler.applyData (c);
	        }

			// Waits until the end of the frame so the spawned rows exist before the count and the
			// grid layout below.
			yield return new WaitForEndOfFrame ();
			
			// With fewer than six rows a zero scale stops dragging; otherwise dragging moves the
			// camera only vertically.
			dragCamera.scale = rootItemList.childCount < 6 ? Vector2.zero : Vector2.up;
			
			gridController.Reposition();
	    }

		public void DisplayCrystalShop()
		{
			ViewDiamondItemList.ShowDiamondShow(false);
		}
	}

}
