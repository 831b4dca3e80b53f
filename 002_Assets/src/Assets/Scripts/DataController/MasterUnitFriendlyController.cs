/*
 * Looks up master unit data in CommData.MasterUnitFriendly by unit id and returns null for unknown
 * ids.
 */
using UnityEngine;
using Newtonsoft.Json;

public class MasterUnitFriendlyController {

	public MasterUnitFriendlyController ()
	{
		
	}
	
	protected DataMasterUnitFriendly DataMasterUnitFriendly {
		get{ return CommData.MasterUnitFriendly; }
	}

	public bool isContainUnit(string unitId){
		return CommData.MasterUnitFriendly.unitItems.ContainsKey (unitId);
	}

	public DataUnitBase getDataUnit(string unitId){
		if (isContainUnit (unitId)) {
			return CommData.MasterUnitFriendly.unitItems[unitId];
		}	
		return null;
	}
	
	/// <summary>
	/// Gives the same result as getDataUnit.
	/// </summary>
	public DataUnitBase getData(string unitId){
		DataUnitBase unitData = null;

		unitData = getDataUnit (unitId);

		return unitData;
	}
	
	/// <summary>
	/// Makes a new object that carries only unit_id, skin_code and element_type. Null input gives
	/// null output, and subclasses may override the method.
	/// </summary>
	protected virtual DataUnitBase convertToSimpleData(DataUnitBase originalData){
		if (originalData != null) {
			return new DataUnitBase {
				unit_id = originalData.unit_id,
				skin_code = originalData.skin_code,
				element_type = originalData.element_type
			};	
		}
		
		return null;
	}
}
