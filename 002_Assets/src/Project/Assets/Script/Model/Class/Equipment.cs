/*
 * Picks the equipment list stored in CommData.eqptList for a type, and filters it down to what a
 * shop may sell to a member of a given level.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Equipment : DataEquipmentBase.EqptBase
{
		public Equipment ()
		{
		}
	
		// FindAllByType
		public static List<DataEquipmentBase.EqptBase> FindAllByType(CommTypes.EnumEqptType equipmentType){
			List<DataEquipmentBase.EqptBase> list = null;

			// Any other equipment type leaves list null, so callers must handle a null result.
			switch (equipmentType) {
			case CommTypes.EnumEqptType.Weapon:
				list = CommData.eqptList.item.weapons;
				break;
			case CommTypes.EnumEqptType.Armor:
				list = CommData.eqptList.item.armors;
				break;
			case CommTypes.EnumEqptType.Accessory:
				list = CommData.eqptList.item.accessories;
				break;
			}
				
			return list;
		}
	
		// 所持武器一覧
		public static List<DataEquipmentBase.EqptBase> Weapons {
		  	get {
				return FindAllByType (CommTypes.EnumEqptType.Weapon);
			}
		}
		
		// 所持防具一覧
		public static List<DataEquipmentBase.EqptBase> Armors {
		  	get {
				return FindAllByType (CommTypes.EnumEqptType.Armor);
			}
		}
	
		// 所持アクセ一覧
		public static List<DataEquipmentBase.EqptBase> Accessories {
		  	get {
				return FindAllByType (CommTypes.EnumEqptType.Accessory);
			}
		}
	

	
		/// <summary>
		/// Sellables the equipment list.
		/// </summary>
		/// <returns>The equipment list.</returns>
		/// <param name="userLevel">User level.</param>
		/// <param name="shop">Shop.</param>
		public static List<DataEquipmentBase.EqptBase> SellableEquipmentList (int userLevel, DataEquipmentShop shop)
		{
			// The cast maps the shop type onto an equipment type by its numeric value.
			var shopType = (CommTypes.EnumEqptType)shop.shopType;
			// Keeps items on sale (on_sales == 1) whose level requirement is at most userLevel and
			// whose element requirement equals the shop's element or 0, highest requirement first.
			// At level 10 in an element-2 shop, a level-12 item or an element-3 item is dropped.
			var equipments = 
				from e in FindAllByType(shopType) 
					orderby e.getLevelRequirement() descending 
					where e.getLevelRequirement() <= userLevel
					&& e.on_sales == 1
					&& (e.getElementRequirement() == shop.elementType || e.getElementRequirement() == 0)
					select e;
			return equipments.ToList ();
		}
}
