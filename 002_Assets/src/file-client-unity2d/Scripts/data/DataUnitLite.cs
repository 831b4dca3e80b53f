using System;
using System.Reflection;

/// <summary>
/// ユニットデータ
/// </summary>
[System.Serializable]
public class DataUnitLite
{
	#region json data
	/// <summary>
	/// スキル継承情報.
	/// </summary>
	[Serializable]
	public class SkillSet
	{
		/// <summary>
		/// スキル.
		/// </summary>
		public string skill_code;
		/// <summary>
		/// リーダースキル.
		/// </summary>
		public string leader_skill_code;
	}

	/// <summary>
	/// スキル使いまわし率.
	/// </summary>
	public string skill_turnover_rate;

	public string skill_evolution_group_code;

	public int element_type;
	
	/// <summary>
	/// 保護中かどうか.
	/// </summary>
	public string on_protect;

	/// <summary>
	/// 装備中されているアクセサリー
	/// </summary>
	public string member_accessory_id;

	/// <summary>
	/// ユニットレベル
	/// </summary>
	public int unit_level;
	
	/// <summary>
	/// ユニット経験
	/// </summary>
	public int unit_exp;

	/// <summary>
	/// 装備中されているウェポン
	/// </summary>
	public string member_weapon_id;

	/// <summary>
	/// 装備状態なアーマーコード
	/// </summary>
	public string armor_code;
	
	/// <summary>
	/// 装備状態なアクセサリーコード
	/// </summary>
	public string accessory_code;
	
	/// <summary>
	/// 成長タイプ.
	/// </summary>
	public int unit_growth_type;
	
	/// <summary>
	/// メンバーユニットID
	/// </summary>
	public string member_unit_id;
	
	/// <summary>
	/// 値段
	/// </summary>
	public int cost;

	/// <summary>
	/// 装備状態なウェポンコード
	/// </summary>
	public string weapon_code;

	/// <summary>
	/// 装備中されているアーマー
	/// </summary>
	public string member_armor_id;

	/// <summary>
	/// スキルのコード.
	/// </summary>
	public string skill_code;
	/// <summary>
	/// ユニットのID.
	/// </summary>
	public string unit_id = null;
	
	///// <summary>
	///// スキル経験
	///// </summary>
	public int skill_exp;
	
	///// <summary>
	///// スキルの最大レベル
	///// </summary>
	public int skill_max_level;

	public string skin_code;

	/// <summary>
	/// 引き継ぎ情報.
	/// </summary>
	public DataUnitLite.SkillSet takeover_info;

	/// <summary>
	/// リーダースキルのコード.
	/// </summary>
	public string leader_skill_code;
	#endregion

	#region data
	/// <summary>
	/// レアリティ
	/// </summary>
	public int rarity;

	/// <summary>
	/// マテリアルかどうか.
	/// </summary>
	public string is_material;

	/// <summary>
	/// 装備による強化値.
	/// </summary>
	public DataEquipmentBase.EqptDataContentBase equipmentsMeValue = new DataEquipmentBase.EqptDataContentBase();

	/// <summary>
	/// 装備によるパッシブ強化値（％）.
	/// </summary>
	public DataEquipmentBase.EqptDataContentBase equipmentsPassiveValue = new DataEquipmentBase.EqptDataContentBase();
	#endregion
	
	#region utils

	#region get equipment data
	/// <summary>
	/// 基本の装備データを獲得（全装備データ）
	/// </summary>
	/// <returns>The equipment data.</returns>
	/// <param name="equipmentType">Equipment type.</param>
	/// <param name="equipmentCode">Equipment code.</param>
	public DataEquipmentBase.EqptBase GetEquipmentData(string equipmentType, string equipmentCode) {
		// An empty code or "0" returns a blank EqptBase, not null. An unknown equipmentType also
		// returns the blank.
		DataEquipmentBase.EqptBase eqptData = new DataEquipmentBase.EqptBase();
		if (string.IsNullOrEmpty(equipmentCode) || equipmentCode == "0") {
			return eqptData;
		}
		
		switch( equipmentType)
		{
		case "weapon":
			eqptData = CommData.eqptList.getWeaponByCode(equipmentCode);
			break;
		case "armor":
			eqptData = CommData.eqptList.getArmorByCode(equipmentCode);
			break;
		case "accessory":
			eqptData = CommData.eqptList.getAccessoryByCode(equipmentCode);
			break;
		}
		
		return eqptData;
	}
	
	/// <summary>
	/// 装備の強化基本値を計算
	/// </summary>
	/// <param name="isCalculatePassiveValue">If set to <c>true</c> is calculate passive value.</param>
	public void CalculateTotalEquipmentValue(bool isCalculatePassiveValue = true) {
		// New objects, so bonuses from removed equipment do not carry over and copies made with
		// MemberwiseClone stop sharing them.
		this.equipmentsMeValue = new DataEquipmentBase.EqptDataContentBase();
		this.equipmentsPassiveValue = new DataEquipmentBase.EqptDataContentBase();
		
		DataEquipmentBase.EqptBase weaponData = GetEquipmentData("weapon", weapon_code);
		DataEquipmentBase.EqptBase armorData = GetEquipmentData("armor", armor_code);
		DataEquipmentBase.EqptBase accessoryData = GetEquipmentData("accessory", accessory_code);
		
		// Only int fields are summed across the three slots. Example: weapon attack_up 30,
		// accessory 10 and no armor give 40.
		FieldInfo[] infos = typeof(DataEquipmentBase.EqptDataContentBase).GetFields();
		foreach (FieldInfo info in infos) {
			if (info.FieldType != typeof(int)) {
				continue;
			}
			
			int meValue = 0;
			int passiveValue = 0;
			
			if (weaponData != null && weaponData.data != null) {
				meValue += int.Parse(info.GetValue(weaponData.data.equipment_me).ToString());
				if (isCalculatePassiveValue) {
					passiveValue += int.Parse(info.GetValue(weaponData.data.passive_me).ToString());
				}
			}
			
			if (armorData != null && armorData.data != null) {
				meValue += int.Parse(info.GetValue(armorData.data.equipment_me).ToString());
				if (isCalculatePassiveValue) {
					passiveValue += int.Parse(info.GetValue(armorData.data.passive_me).ToString());
				}
			}
			
			if (accessoryData != null && accessoryData.data != null) {
				meValue += int.Parse(info.GetValue(accessoryData.data.equipment_me).ToString());
				if (isCalculatePassiveValue) {
					passiveValue += int.Parse(info.GetValue(accessoryData.data.passive_me).ToString());
				}
			}
			
			info.SetValue(equipmentsMeValue, meValue);
			
			// With false, the passive object stays as newly constructed.
			if (isCalculatePassiveValue) {
				info.SetValue(equipmentsPassiveValue, passiveValue);
			}
		}
	}
	#endregion

	#endregion
}
