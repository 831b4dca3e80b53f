/*
 * Controls the shop's navigation bar. Deplay shows the rebuild button only for the player's own
 * shop. SetTitle builds a localization key from element and shop type; for example, Flame and
 * Weapon give "sc_basement_fire_weapon".
 */
using UnityEngine;

namespace EquipmentShop
{
	public class NavigationController : MonoBehaviour
	{
		public NavigationView view;

		// 建て替えによって表示を切り替える
		public void Deplay(bool isSelf)
		{
			view.btn_RebuildShop.SetActive(isSelf);
		}

		// タイトルを更新する
		public void SetTitle( object elementType, object shopType )
		{
			// Both arguments are unboxed here, so they must be boxed Constants.ElementType and
			// Constants.ShopType values; any other type throws.
			string title = "sc_basement_" + GetElementTypeToKey( (Constants.ElementType)elementType ) + "_" + GetShopTypeToKey( (Constants.ShopType)shopType );
			view.label_Title.text = title.Localize();
		}

		// ElementTypeを文字に変換
		private string GetElementTypeToKey(Constants.ElementType elementType)
		{
		    switch (elementType)
		    {
				case Constants.ElementType.Water :
		            return "water";
				case Constants.ElementType.Wind :
		            return "wind";
				case Constants.ElementType.Flame :
		            return "fire";
				case Constants.ElementType.Earth :
		            return "earth";
				case Constants.ElementType.Rainbow :
		            return "rainbow";
		        // An unmapped value gives an empty part, which yields a key such as
		        // "sc_basement__weapon".
		        default :
		            return string.Empty;
		    }
		}
		
		// ShopTypeを文字に変換
		private string GetShopTypeToKey(Constants.ShopType shopType)
		{
		    switch (shopType)
		    {
				case Constants.ShopType.Armor :
		            return "protector";
				case Constants.ShopType.Weapon :
		            return "weapon";
					
		        default :
		            return string.Empty;

		    }
		}

	}
}
