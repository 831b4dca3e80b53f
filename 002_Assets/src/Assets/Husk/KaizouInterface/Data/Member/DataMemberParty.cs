/*
 * Holds one party: a slot number, a name and five member unit ids, all as strings. Slot ids are
 * turned into unit records by looking them up in the shared CommData.UnitList dictionary. The
 * lookup works for all five slots at once or for one slot by zero-based index. checkDiff on the
 * outer class compares the stored party with another to tell whether its members or update time
 * changed.
 */
using UnityEngine;

using System.Collections.Generic;
using Newtonsoft.Json;

[System.Serializable]
public class DataMemberParty : LocalStorage<DataMemberParty>
{
    public Item item;

    [System.Serializable]
    public class Item
    {
        public string member_id;
        public string party_slot;
        public string party_name;
        public string member_unit_1_id;
        public string member_unit_2_id;
        public string member_unit_3_id;
        public string member_unit_4_id;
        public string member_unit_5_id;
        public string created_at;
        public string updated_at;


        /// <summary>
        /// Names the five slots in order, so casting 0 to 4 selects member_unit_1_id to
        /// member_unit_5_id.
        /// </summary>
        public enum MemberUnitIndex
        {
            member_unit_1_id,
            member_unit_2_id,
            member_unit_3_id,
            member_unit_4_id,
            member_unit_5_id
        }

        public string[] GetPartyUnits()
        {
            // Always five entries in slot order; empty slots keep their null or "0" value.
            string[] items = new string[5];
            items[0] = member_unit_1_id;
            items[1] = member_unit_2_id;
            items[2] = member_unit_3_id;
            items[3] = member_unit_4_id;
            items[4] = member_unit_5_id;

            return items;
        }

        public List<DataUnitBase> GetPartyUnitData()
        {
            // 整备情报がない(まだ载入していない)
            // なければ载入する
            if (CommData.UnitList == null)
            {
                // Loads the unit list from local storage into the shared CommData field the first
                // time it is needed, so later calls reuse it.
                CommData.UnitList = LocalStorage<DataUnitList>.LoadFromJson();

            }

            List<DataUnitBase> items = new List<DataUnitBase>();
            string[] unitId = GetPartyUnits();
            for (int i = 0; i < unitId.Length; i++)
            {
                // Empty or "0" slots become null entries, keeping the result five long and aligned
                // with slot positions. Other ids are indexed without the ContainsKey check that
                // convertDataUnit makes.
                if (string.IsNullOrEmpty(unitId[i]) || unitId[i] == "0")
                {
                    items.Add(null);
                }
                else
                    items.Add(CommData.UnitList.unitItems[unitId[i]]);
            }
            return items;
        }
        public string GetMemberUnitId(int index)
        {

            // Values outside 0 to 4 hit default and return null; for example, index 2 returns
            // member_unit_3_id.
            switch ((MemberUnitIndex)index)
            {
                case MemberUnitIndex.member_unit_1_id:
                    return member_unit_1_id;
                case MemberUnitIndex.member_unit_2_id:
                    return member_unit_2_id;
                case MemberUnitIndex.member_unit_3_id:
                    return member_unit_3_id;
                case MemberUnitIndex.member_unit_4_id:
                    return member_unit_4_id;
                case MemberUnitIndex.member_unit_5_id:
                    return member_unit_5_id;
                default:
                    return null;
            }

        }

        // 整备データの変换
        /* I/O INPUT:整备のID
           I/O OUTPUT:整备データの戻り値*/
        public DataUnitBase convertDataUnit(string id)
        {

            // Unlike GetPartyUnitData, this does not load the list from storage. It returns null
            // if the list, its dictionary or the id is missing.
            DataUnitList unitList = CommData.UnitList;
            if (unitList == null || unitList.unitItems == null || unitList.unitItems.ContainsKey(id) == false)
            {
                return null;
            }

            DataUnitBase t = unitList.unitItems[id];
            return t;
        }

        public DataUnitBase convertDataUnit(int index)
        {
            string id = GetMemberUnitId(index);
            // A bad index gives null here, while an id of "0" is still looked up and yields null
            // only if the dictionary lacks that key.
            if (id == null)
            {
                return null;
            }

            return convertDataUnit(id);
        }

    }

    /// <summary>
    /// Returns true at the first differing field among member_id, the five unit ids and updated_at;
    /// party_slot, party_name and created_at are not compared. Both this.item and target must be
    /// non-null.
    /// </summary>
    public bool checkDiff(Item target)
    {
        // メンバーID
        if (this.item.member_id != target.member_id) {
            return true;
        }
        // ユニットID
        if (this.item.member_unit_1_id != target.member_unit_1_id)
        {
            return true;
        }
        if (this.item.member_unit_2_id != target.member_unit_2_id)
        {
            return true;
        }
        if (this.item.member_unit_3_id != target.member_unit_3_id)
        {
            return true;
        }
        if (this.item.member_unit_4_id != target.member_unit_4_id)
        {
            return true;
        }
        if (this.item.member_unit_5_id != target.member_unit_5_id)
        {
            return true;
        }
        // 更新日
        if (this.item.updated_at != target.updated_at)
        {
            return true;
        }

        return false;
    }

}
