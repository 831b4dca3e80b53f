/*
 * Scales a unit's four combat stats (max_hp, attack, speed, defense) to a given level. The scaling
 * is linear: each stat is multiplied by 1 + rate × (level − 1). The rate is looked up from a
 * hard-coded table keyed first by rarity (1 to 5) and then by growth type. The scaled values are
 * written back into the CalculateUnitData that was passed in, and that same argument is returned.
 * Nothing is cached or shared between calls, so the result depends only on the arguments.
 */
using UnityEngine;

public class UnitFormula
{
	/// <summary>
	/// Worked example for rarity 1, growth type 0, max_hp 100 at level 10: 100 × (1 + 0.0555556 ×
	/// 9) ≈ 150. Each stat is scaled from whatever value it holds on entry. A second call on an
	/// already-scaled result therefore multiplies again rather than recomputing from the level-1
	/// base. At level 1 the factor is exactly 1, so the stats are unchanged. Levels below 1 give a
	/// factor under 1, and a factor below zero can turn stats negative.
	/// </summary>
	public static CalculateUnitData GetCalculatedUnitAbility(CalculateUnitData calUnitData, int level, int rarity, int growthType)
	{
		// A rarity outside 1 to 5 matches no case. The switch then falls through untouched and the
		// data is returned exactly as passed.
		switch (rarity) {
		// Rarity 1 has the largest rates in the table. A rate of 0.0555556 reaches a factor of
		// about 2 at level 19, since 0.0555556 × 18 ≈ 1.
		case 1:
			// Growth types are compared by casting the Constants.UnitGrowthType members to int, so
			// growthType must carry the enum's integer value. An unmatched value leaves all four
			// stats unchanged.
			switch (growthType) {
			// Growth type 0 uses a near-uniform base rate for every stat, with speed slightly
			// higher than the others at this rarity.
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_0:
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0555556 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0555556 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0577778 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0555556 * (level - 1));
				break;
			// Growth type 1 differs from type 0 only in a larger max_hp rate, 0.0833333 against
			// 0.0555556.
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_1:
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0833333 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0555556 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0577778 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0555556 * (level - 1));
				break;
			// Growth type 2 favours attack, with a smaller raise to defense.
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_2:
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0555556 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0810185 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0577778 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0592593 * (level - 1));
				break;
			// Growth type 3 favours defense; the other three stats keep the base rate.
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_3:
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0555556 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0555556 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0555556 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0811966 * (level - 1));
				break;
			// Growth type 4 raises both attack and speed above the base rate.
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_4:
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0555556 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0687831 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0740741 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0555556 * (level - 1));
				break;
			// Growth type 5 gives raised rates to all four stats at once.
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_5:
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0824373 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0826873 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0811966 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0808081 * (level - 1));
				break;
			}
			// Without this break, control would not leave the rarity case. C# rejects fall-through
			// into the next case, so the break is required for the code to compile.
			break;
		// Rarity 2 rates are roughly a third to two fifths of rarity 1's. For example, max_hp with
		// growth type 1 at level 33 gives 1 + 0.03125 × 32 = 2.0.
		case 2:
			switch (growthType) {
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_0:
				// Unlike rarity 1, each of the four stats has its own slightly different base rate
				// here.
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0209447 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0212264 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0214646 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0216049 * (level - 1));
				break;
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_1:
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.03125 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0212264 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0214646 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0216049 * (level - 1));
				break;
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_2:
				// Max_hp and defense drop to 0.0208333 for this growth type, a little under type
				// 0's values.
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0208333 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0310847 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0214646 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0208333 * (level - 1));
				break;
			// Defense takes the raised rate 0.0318627 here, while speed uses 0.0216049.
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_3:
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0208333 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0212264 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0216049 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0318627 * (level - 1));
				break;
			// At this rarity growth type 4 raises defense rather than attack and speed, with the
			// same rates as growth type 3.
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_4:
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0208333 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0212264 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0216049 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0318627 * (level - 1));
				break;
			// All four stats get rates near 0.03, each slightly different.
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_5:
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0315041 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0308908 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0318627 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0301724 * (level - 1));
				break;
			}
			break;
		// Rarity 3 base rates sit around 0.0128. At 0.0128205, a stat reaches a factor of about 2
		// at level 79, since 0.0128205 × 78 ≈ 1.
		case 3:
			switch (growthType) {
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_0:
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0128696 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0128205 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0128205 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0128205 * (level - 1));
				break;
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_1:
				// Only max_hp is raised, to 0.0192882; the other three stats keep the base rate.
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0192882 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0128205 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0128205 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0128205 * (level - 1));
				break;
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_2:
				// Max_hp here uses 0.0128665, fractionally different from type 0's 0.0128696.
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0128665 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0194518 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0128205 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0128205 * (level - 1));
				break;
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_3:
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0128665 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0128205 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0128205 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0192308 * (level - 1));
				break;
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_4:
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0128665 * (level - 1));
				// Attack and speed get intermediate rates, between the base rate and the raised
				// ones.
				calUnitData.attack = calUnitData.attack * (1 + 0.016317 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0157791 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0128205 * (level - 1));
				break;
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_5:
				// All four stats are raised to rates near 0.019.
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0192978 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0189934 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0192308 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0185897 * (level - 1));
				break;
			}
			break;
		// Rarity 4 base rates are 0.0084746. That rate reaches a factor of about 2 at level 119,
		// since 0.0084746 × 118 ≈ 1.
		case 4:
			switch (growthType) {
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_0:
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0084746 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0084746 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0085657 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0085846 * (level - 1));
				break;
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_1:
				// The raised rate for a favoured stat at this rarity is 0.0127119, 1.5 times the
				// base rate.
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0127119 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0084746 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0085657 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0085846 * (level - 1));
				break;
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_2:
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0084746 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0127119 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0085657 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0084746 * (level - 1));
				break;
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_3:
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0084746 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0084746 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0085846 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0127119 * (level - 1));
				break;
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_4:
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0084746 * (level - 1));
				// Attack 0.0106069 and speed 0.0106961 lie midway between the base and raised
				// rates.
				calUnitData.attack = calUnitData.attack * (1 + 0.0106069 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0106961 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0085846 * (level - 1));
				break;
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_5:
				// All four stats use the raised rate, with attack fractionally higher at
				// 0.0127642.
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0127119 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0127642 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0127119 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0127119 * (level - 1));
				break;
			}
			break;
		// Rarity 5 has the smallest rates. The base rate 0.0063291 reaches a factor of about 2
		// only at level 159, since 0.0063291 × 158 ≈ 1.
		case 5:
			switch (growthType) {
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_0:
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0063291 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0063291 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0063972 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0064113 * (level - 1));
				break;
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_1:
				// Max_hp alone takes the raised rate 0.0094937, again 1.5 times the base rate.
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0094937 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0063291 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0063972 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0064113 * (level - 1));
				break;
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_2:
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0063291 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0094937 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0063972 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0063291 * (level - 1));
				break;
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_3:
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0063291 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0063291 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0064113 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0094937 * (level - 1));
				break;
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_4:
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0063291 * (level - 1));
				// Attack and speed again get intermediate rates, here about 0.0079.
				calUnitData.attack = calUnitData.attack * (1 + 0.0079216 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0079882 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0064113 * (level - 1));
				break;
			case (int)Constants.UnitGrowthType.UNIT_GROWTH_TYPE_5:
				// All four stats are raised, with attack slightly above the others at 0.0095327.
				calUnitData.max_hp = calUnitData.max_hp * (1 + 0.0094937 * (level - 1));
				calUnitData.attack = calUnitData.attack * (1 + 0.0095327 * (level - 1));
				calUnitData.speed = calUnitData.speed * (1 + 0.0094937 * (level - 1));
				calUnitData.defense = calUnitData.defense * (1 + 0.0094937 * (level - 1));
				break;
			}
			break;
		}

		// Returns the argument holding the scaled stats. For an unknown rarity or growth type it
		// returns the input values unchanged rather than signalling an error.
		return calUnitData;
	}
}
