/*
 * Static helpers that decide, for each unit in CommData.UnitList, whether its list icon is
 * AVAILABLE or SELECTED during power-up, and which units show a skill-up marker. The checker
 * methods at the bottom hold the base and material rules. The icon methods walk the whole unit
 * list and push each result through UnitListManager. SetUnitIconStatus applies the base rules; the
 * methods that take a base unit apply the material and skill rules against it.
 */
using System.Collections.Generic;

public class PowerUpUnitIconStatusHandler
{
    public PowerUpUnitIconStatusHandler()
    {
    }

    #region Unit Icon Status

    public static void SetUnitIconStatus()
    {
        foreach (DataUnitList.DataUnitItem unitItem in CommData.UnitList.unitItems.Values)
        {
            if (CheckCanBeBaseUnit(unitItem))
            {
                UnitListManager.SetUnitIconStatus(unitItem, BtnUnitIconHandler.UnitIconStatus.AVAILABLE);
            }
            else
            {
                UnitListManager.SetUnitIconStatus(unitItem, BtnUnitIconHandler.UnitIconStatus.SELECTED);
            }
        }
    }

    public static void resetUnitIconStatus(List<DataUnitList.DataUnitItem> items)
    {
        foreach (DataUnitList.DataUnitItem unitItem in items)
        {
            UnitListManager.SetUnitIconStatus(unitItem, BtnUnitIconHandler.UnitIconStatus.AVAILABLE);
        }
    }

    /// <summary>
    /// Only units that give combine exp are touched; all others keep whatever status they had.
    /// </summary>
    public static void EnableMaterialUnits()
    {
        foreach (DataUnitList.DataUnitItem unitItem in CommData.UnitList.unitItems.Values)
        {
            if (unitItem.base_combine_unit_exp > 0)
            {
                UnitListManager.SetUnitIconStatus(unitItem, BtnUnitIconHandler.UnitIconStatus.AVAILABLE);
            }
        }
    }

    /// <summary>
    /// Ineligible units are marked SELECTED, but eligible ones are not reset and keep their current
    /// status.
    /// </summary>
    public static void DisableCannotBeMaterialUnits(DataUnitList.DataUnitItem baseUnitData)
    {
        foreach (DataUnitList.DataUnitItem unitItem in CommData.UnitList.unitItems.Values)
        {
            if (CheckCanBeMaterial(baseUnitData, unitItem) == false)
            {
                UnitListManager.SetUnitIconStatus(unitItem, BtnUnitIconHandler.UnitIconStatus.SELECTED);
            }
        }
    }

    public static void ShowSkillExpUpIcon(DataUnitList.DataUnitItem baseUnitData)
    {
        // Keyed by member_unit_id, so two items sharing an id would make Add throw. The base is
        // excluded by reference comparison.
        Dictionary<string, bool> item = new Dictionary<string, bool>();
        foreach (DataUnitList.DataUnitItem unitItem in CommData.UnitList.unitItems.Values)
        {
            if (unitItem != baseUnitData)
            {
                bool isSkillMaterial = IsSkillMaterial(baseUnitData, unitItem);
                item.Add(unitItem.member_unit_id, isSkillMaterial);
            }
        }
        UnitListManager.ShowSkillExpUpIcon(item);
    }

    public static void HideSkillExpUpIcon()
    {
        Dictionary<string, bool> items = new Dictionary<string, bool>();
        foreach (DataUnitList.DataUnitItem unitItem in CommData.UnitList.unitItems.Values)
        {
            items.Add(unitItem.member_unit_id, false);
        }
        UnitListManager.ShowSkillExpUpIcon(items);
    }

    #endregion

    #region Unit Status Checker

    public static bool CheckCanBeBaseUnit(DataUnitList.DataUnitItem dataUnit)
    {
        if( string.IsNullOrEmpty( dataUnit.member_unit_id ) || !CommData.CachedUnits.ContainsKey( dataUnit.unit_id ) ) 
        {
            return false;
        }
        if (dataUnit.isMaterial)
        {
            return false;
        }
        // A unit can be a base while either its level or its skill still has room. For example,
        // level 50 of 50 with skill 3 of 5 returns true, and both maxed returns false.
        if (dataUnit.unit_level < dataUnit.max_unit_level || dataUnit.skill_level < dataUnit.skill_max_level)
        {
            return true;
        }
        return false;
    }

    public static bool CheckCanBeMaterial(DataUnitList.DataUnitItem baseUnitData, DataUnitList.DataUnitItem unitData)
    {
        if (baseUnitData.member_unit_id != unitData.member_unit_id)
        {
            if (unitData.isEqptEquipped == false && unitData.base_combine_unit_exp > 0)
            {
                if (unitData.inParty == false && unitData.isOnProtect == false)
                {
                    // A max-level base accepts only skill materials; otherwise any unit that
                    // passes the checks above qualifies.
                    if (baseUnitData.isLevelMax)
                    {
                        return IsSkillMaterial(baseUnitData, unitData);
                    }
                    return true;
                }
            }
        }
        return false;
    }

    public static bool IsSkillMaterial(DataUnitList.DataUnitItem baseUnit, DataUnitList.DataUnitItem materialUnit)
    {
        if (baseUnit.member_unit_id != materialUnit.member_unit_id)
        {
            // A group match needs a non-null group code on the base; failing that, a matching
            // unit_id also counts.
            if (baseUnit.skill_evolution_group_code != null && baseUnit.skill_evolution_group_code == materialUnit.skill_evolution_group_code)
            {
                return true;
            }
            if (baseUnit.unit_id == materialUnit.unit_id)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
}
