/*
 * Maps equipment codes to element types and image names. It looks each code up in
 * CommData.eqptList and slices the string according to the equipment type. Weapon and armor codes
 * have a fixed length and end in a two-letter element suffix; accessory codes are not sliced.
 */
using System.Collections.Generic;
using static CommTypes;
using Debug = VelnelixDebug; //通常クラスDebugを差異変更し、Debug.Logをメソッドジャンプを可能にする

public class ElemTools
{
	private const int EQPTCODE_ELEM_LENGTH = 2;
	private const int ELEM_TYPE_STR_LENGTH_WEAPON = 8;
	private const int ELEM_TYPE_STR_LENGTH_ARMOR = 7;

	// エレメントタイプIDマップ
	static Dictionary<string, int> elemTypeMap_ = new Dictionary<string,int>() { {"EA",1}, {"FI",2}, {"RA",3}, {"WA",4}, {"WI",5} };

	/// <summary>
	/// Any string other than the five two-letter codes maps to None.
	/// </summary>
	public static EnumElemType transElemShortStrToEnum(string elemStr)
	{
		switch(elemStr)
		{
		case "EA":		return EnumElemType.Earth;
		case "FI":		return EnumElemType.Flame;
		case "RA":		return EnumElemType.Rainbow;
		case "WA":		return EnumElemType.Water;
		case "WI":		return EnumElemType.Wind;
		default:			return EnumElemType.None;
		}
	}
	
	/// <summary>
	/// Returns true in every case. An unknown code or an accessory leaves the string empty, so
	/// elemType becomes None. Example: an eight-character weapon code ending in WA gives Water.
	/// </summary>
	public static bool getElemTypeFromEqptCode(string eqptCode, ref EnumElemType elemType)
	{
		string elemTypeStr = string.Empty;
		DataEquipmentBase.EqptBase eqptBase = CommData.eqptList.getDataByCode(eqptCode);
		if (eqptBase != null)
		{
			switch(eqptBase.eqptType)
			{
			case EnumEqptType.Weapon:
				elemTypeStr = getElemShortStr(eqptCode, ELEM_TYPE_STR_LENGTH_WEAPON);
				break;
			case EnumEqptType.Armor:
				elemTypeStr = getElemShortStr(eqptCode, ELEM_TYPE_STR_LENGTH_ARMOR);
				break;
			case EnumEqptType.Accessory:
				
				break;
			}
		}

		elemType = transElemShortStrToEnum(elemTypeStr);
		return true;
	}

	/// <summary>
	/// For weapons and armor, the image name drops the last two characters (the element suffix), so
	/// codes that differ only in element share one image. Accessories use the code as it is. For an
	/// unknown code, it logs a warning, returns false and leaves imageName unchanged.
	/// </summary>
	public static bool getImageNameFromEqptCode(string eqptCode, ref string imageName)
	{
		DataEquipmentBase.EqptBase eqptBase = CommData.eqptList.getDataByCode(eqptCode);
		if (eqptBase != null)
		{
			imageName = eqptCode;
			switch(eqptBase.eqptType)
			{
			case EnumEqptType.Weapon:
				imageName = eqptCode.Substring(0, (eqptCode.Length - 2));
				break;
			case EnumEqptType.Armor:
				imageName = eqptCode.Substring(0, (eqptCode.Length - 2));
				break;
			case EnumEqptType.Accessory:

				break;
			}

			return true;
		}

		Debug.LogWarning(string.Format("Equipment Data not found! eqptCode={0}", eqptCode));
		return false;
	}
	
	/// <summary>
	/// When the length matches, the last two characters are taken; for armor, length 7 means
	/// reading from index 5. Otherwise it logs a warning and returns the whole code, which then
	/// maps to None unless it is itself one of the five short codes.
	/// </summary>
	private static string getElemShortStr(string eqptCode, int codeLength)
	{
		string result = string.Empty;
		if(eqptCode.Length == codeLength)
		{
			result = eqptCode.Substring((codeLength - 2), 2);
		}
		else
		{
			Debug.LogWarning("Weapon eqptCode length incorrect! eqptCode=" + eqptCode);
			result = eqptCode;
		}
		
		return result;
	}
}
