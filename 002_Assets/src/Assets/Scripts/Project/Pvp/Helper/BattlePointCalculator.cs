/*
 * Turns a total PvP exp into an honor level, the exp earned inside that level, the exp that level
 * spans and the exp still missing, all worked out once in the constructor from the HonorList
 * table.
 */
using UnityEngine;

public class BattlePointCalculator
{
	public int exp;
	public int level;
	public int expInLevel;
	public int expRequired;
	public int expShortage;

	public BattlePointCalculator(int exp)
	{
		this.exp = exp;

		level = GetLevel(this.exp);
		expInLevel = this.exp - GetRequiredExp(level);
		expRequired = GetRequiredExp(level + 1) - GetRequiredExp(level);

		expShortage = expRequired - expInLevel;
	}

	public int GetLevel(int exp)
	{
		int topLevel = 1;
		// This relies on the table iterating in ascending order. The result is the level just
		// before the first threshold above exp. With levels 1, 2, 3 at 0, 100, 250, exp 120 gives
		// 2, and exp past every threshold gives the last level.
		foreach (DataMasterHonorList.Item item in CommData.HonorList.items.Values)
		{
			if (item.pvp_exp > exp)
			{
				return item.honor_level - 1;
			}
			topLevel = item.honor_level;
		}

		return topLevel;
	}

	public int GetRequiredExp(int level)
	{
		foreach (DataMasterHonorList.Item item in CommData.HonorList.items.Values)
		{
			if (item.honor_level == level)
			{
				return item.pvp_exp;
			}
		}

		return 0;
	}
}
