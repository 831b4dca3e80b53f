/*
 * Holds the units in one party slot. Create fills the five-place memberList from stored party
 * data, SetUnit and RemoveUnit edit it, and partyUnits records which member unit ids are already
 * in the party so one unit cannot be placed twice. ToData turns the party back into a flat table.
 */
using System.Collections.Generic;
using System.Collections;

public class Party {
	public const int maxMemeberNum = 5;
	private DataMemberParty.Item mItem;
	public MemberUnit[] memberList = new MemberUnit[maxMemeberNum];
	Dictionary<string,bool> partyUnits = new Dictionary<string, bool> ();

	public Party ()
	{
	}

	public static Party Create (int slotNum)
	{
		Party party = new Party ();
		party.mItem = DataMemberPartyList.GetParty (slotNum);
		var ids = party.mItem.GetPartyUnits ();
		
		int i = 0;
		foreach (var member_id in ids) {
			// An id of 0 or below marks an empty place. int.Parse throws on a non-numeric id, and
			// a repeated id throws at Dictionary.Add.
			if (int.Parse (member_id) > 0) {
				var unit = MemberUnit.Find (int.Parse (ids [i]));
				party.memberList [i] = unit;
				party.partyUnits.Add (ids [i], true);
			}
			
			i ++;
		}
		
		
		return party;

	}


	/// セットに成功したらtrue
	public bool SetUnit(int order, MemberUnit mu) {
		// Returns false and leaves order untouched if the unit already sits anywhere in the party.
		if (HasUnit (mu.id.ToString ())) {
			return false;
		}

		memberList [order] = mu;
		partyUnits.Add (mu.id.ToString (), true);

		return true;
	}

	public void RemoveUnit(int order) {
		MemberUnit u = memberList [order];
		
		if (u != null) {
			memberList[order] = null;
			partyUnits.Remove(u.id.ToString());
		}
	}
	public bool HasUnit(string unitID) {
		return partyUnits.ContainsKey (unitID);
	}



	public int slot {
		get {
			return int.Parse(mItem.party_slot);
		}
	}

	public string partyName {
		get {
			return mItem.party_name;
		}
		set {
			mItem.party_name = value;
		}
	}

	/// <summary>
	/// Determines if is main.
	/// </summary>
	/// <returns><c>true</c> if is main the specified party; otherwise, <c>false</c>.</returns>
	public bool isMain {
		get {
		return VELNELIX.GAME.PARTY.select_party_slot == this.slot;
		}
	}
	

	/// <summary>
	/// Gets the total cost.
	/// </summary>
	public int totalCost {
		get {
			// Empty places are skipped; three units costing 10, 12 and 8 give 30.
			int tc = 0;
			foreach (var member in memberList) {
				if (member != null){
					tc += member.cost;
				}
			}
			return tc;
		}
	}

	/// <summary>
	/// Converts to data.
	/// </summary>
	/// <returns>The to data.</returns>
	public object ToData()
	{
		Hashtable h = new Hashtable ();
		h.Add ("party_slot", this.slot);
		h.Add ("party_name", this.partyName);
		int memberUnitIdNum = 1;
		foreach (var member in memberList) {
			// Keys run from member_unit_1_id to member_unit_5_id, with 0 for an empty place.
			h.Add ("member_unit_" + memberUnitIdNum.ToString () + "_id", ((member!=null) ? member.id : 0));
			memberUnitIdNum ++;
		}
		return h;
	}

}
