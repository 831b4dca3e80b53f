/*
 * Keeps all of the member's parties in a static instance that is loaded from storage on first
 * access. Parties arrive in the items array. RebuildPartyList moves them into the parties
 * dictionary keyed by slot number and saves. GetParty reads from that dictionary, so it depends on
 * the rebuild having run first.
 */
using UnityEngine;
using System.Collections.Generic;

using Newtonsoft.Json;

[System.Serializable]
public class DataMemberPartyList : LocalStorage<DataMemberPartyList>
{
    public DataMemberParty.Item[] items;

    public Dictionary<int, DataMemberParty.Item> parties;

    private static DataMemberPartyList _instance;

    public static DataMemberPartyList instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = LocalStorage<DataMemberPartyList>.LoadFromJson();
            }
            return _instance;
        }
    }

    /// <summary>
    /// items -> parties へ编集
    /// </summary> 
    public void RebuildPartyList()
    {
        Dictionary<int, DataMemberParty.Item> dict = new Dictionary<int, DataMemberParty.Item>();
        // int.Parse throws on a non-numeric party_slot, and Dictionary.Add throws on a repeated
        // slot. items is cleared afterwards, so calling this again without reloading items fails
        // in the foreach.
        foreach( DataMemberParty.Item party in items ) {
            dict.Add( int.Parse(party.party_slot), party );
        }
        parties = dict;
        items = null;

        // 保存し直す
        save( null );
    }

    public static DataMemberParty.Item GetParty( int party_slot )
    {
        if (!instance.parties.ContainsKey(party_slot))
        {
            return null;
        }

        return instance.parties[party_slot];
    }
}
