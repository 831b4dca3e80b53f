/*
 * Holds comparers that order unit icon Transforms for sorting, each exposing a Key string that
 * names it. Each reads the UnitIconController on both Transforms and puts larger values first, by
 * id, level, rarity or skill level. An icon without a controller sorts first when it is the first
 * argument and last when it is the second.
 */
using System.Collections.Generic;
using UnityEngine;

using Velnelix.ServerResponse;

public class MemberUnitIconComparer
{
	public MemberUnitIconComparer()
	{
	}

	public class IdComparer : IComparer<Transform>
	{
		public static string Key
		{ get { return "compare_by_id"; } }
		public int Compare(Transform a, Transform b)
		{
			UnitIconController unitIconA = a.gameObject.GetComponent<UnitIconController>();
			if(unitIconA == null)
				return -1;

			UnitIconController unitIconB = b.gameObject.GetComponent<UnitIconController>();
			if(unitIconB == null)
				return 1;

			// Higher id sorts first; equal ids return 1 rather than 0.
			if(unitIconA.memberUnit.id > unitIconB.memberUnit.id)
				return -1;
			return 1;
		}
	}

	public class LevelComparer : IComparer<Transform>
	{
		public static string Key
		{ get { return "compare_by_level"; } }
		public int Compare(Transform a, Transform b)
		{
			UnitIconController unitIconA = a.gameObject.GetComponent<UnitIconController>();
			if(unitIconA == null)
				return -1;
			
			UnitIconController unitIconB = b.gameObject.GetComponent<UnitIconController>();
			if(unitIconB == null)
				return 1;

			// Descending order: levels 10 and 20 return 1, putting the level 20 icon ahead; equal
			// levels return 0.
			if(unitIconA.memberUnit.level > unitIconB.memberUnit.level)
				return -1;
			else if(unitIconA.memberUnit.level < unitIconB.memberUnit.level)
				return 1;
			return 0;
		}
	}

	public class RarityComparer : IComparer<Transform>
	{
		public static string Key
		{ get { return "compare_by_rarity"; } }
		public int Compare(Transform a, Transform b)
		{
			UnitIconController unitIconA = a.gameObject.GetComponent<UnitIconController>();
			if(unitIconA == null)
				return -1;
			
			UnitIconController unitIconB = b.gameObject.GetComponent<UnitIconController>();
			if(unitIconB == null)
				return 1;

			// Same descending rule as LevelComparer, applied to rarity.
			if(unitIconA.memberUnit.rarity > unitIconB.memberUnit.rarity)
				return -1;
			else if(unitIconA.memberUnit.rarity < unitIconB.memberUnit.rarity)
				return 1;
			return 0;
		}
	}

    public class SkillLevelComparer : IComparer<Transform>
    {
        public static string Key
        { get { return "compare_by_skill_level"; } }
        public int Compare(Transform a, Transform b)
        {
            UnitIconController unitIconA = a.gameObject.GetComponent<UnitIconController>();
            if (unitIconA == null)
                return -1;

            UnitIconController unitIconB = b.gameObject.GetComponent<UnitIconController>();
            if (unitIconB == null)
                return 1;

            if (unitIconA.memberUnit.skillLevel > unitIconB.memberUnit.skillLevel)
                return -1;
            else if (unitIconA.memberUnit.skillLevel < unitIconB.memberUnit.skillLevel)
                return 1;
            return 0;
        }
    }
	
}
