// Stand-in for the PoolManager package (PathologicalGames): the table of every SpawnPool in the scene, by name.
using System.Collections.Generic;

namespace PathologicalGames
{
	public static class PoolManager
	{
		/// <summary>Every live pool by its poolName; a SpawnPool adds itself when it wakes and leaves when destroyed.</summary>
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}
}
