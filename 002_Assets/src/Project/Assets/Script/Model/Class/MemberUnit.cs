/*
 * Read-only view over one unit entry in CommData.UnitList, keyed by member unit id as a string.
 * Find wraps one entry, FindAll wraps one per entry, and every property reads straight through to
 * the wrapped DataUnitBase.
 */
using System.Collections.Generic;

public class MemberUnit
{

	/// <summary>
	/// Set only by Find. An instance built with the public constructor leaves this null, so its
	/// properties throw NullReferenceException.
	/// </summary>
	private DataUnitBase dataUnit;

	public MemberUnit ()
	{
	}

	public DataUnitBase getDataUnit() {
		return this.dataUnit;
	}
	
	public int cost {
		get {
			return dataUnit.cost;
		}
	}
	
	public long skinCode {
		get {
			return dataUnit.skin_code.ToLong (0);
		}
	}
	
	public int size {
		get {
			return dataUnit.size;
		}
	}
	
	public int elementType {
		get {
			return dataUnit.element_type;
		}
	}
	
	public int id {
		get {
			return dataUnit.member_unit_id.ToInt (0);
		}
	}
	
	public int level {
		get {
			return dataUnit.unit_level;
		}
	}
	
	public int rarity {
		get {
			return dataUnit.rarity;
		}
	}
	
	public int skillLevel {
		get {
			return dataUnit.skill_level;
		}
	}
	
	public string skillName {
		get {
			return dataUnit.skill_name;
		}
	}
	
	public string skillDescription {
		get {
			return dataUnit.skill_description;
		}
	}
	
	public string leaderSkillName {
		get {
			return dataUnit.leader_skill_name;
		}
	}
	public string leaderSkillDescription {
		get {
			return dataUnit.leader_skill_description;
		}
	}

	public int unitId {
		get {
			return dataUnit.unit_id.ToInt (0);
		}
	}

	/// <summary>
	/// Find the specified memberUnitId.
	/// </summary>
	/// <param name="memberUnitId">Member unit identifier.</param>
	public static MemberUnit Find (int memberUnitId)
	{
		var du = CommData.UnitList;
		// Returns null instead of throwing when the list, its dictionary or the key is missing; id
		// 42 is looked up under the key "42".
		if (du == null || du.unitItems == null || !du.unitItems.ContainsKey (memberUnitId.ToString ())) {
			return null;
		}

		return new MemberUnit () {
			dataUnit = du.unitItems [memberUnitId.ToString ()]
		};
	}

	/// <summary>
	/// Find all this instance.
	/// </summary>
	public static List<MemberUnit> FindAll ()
	{		
		var result = new List<MemberUnit> ();		
		var du = CommData.UnitList;
		if (du == null || du.unitItems == null) {
			return result;
		}
		
		foreach (var pair in du.unitItems) {
			// Each entry is looked up again by its own member_unit_id, so an entry whose id
			// differs from its dictionary key is left out.
			var u = MemberUnit.Find (pair.Value.member_unit_id.ToInt ());
			if(u != null){
				result.Add (u);
			}
		}

		return result;
	}

	~MemberUnit ()
	{
		dataUnit = null;
	}
	

}
