// Pool library stand-in: SpawnPoolsDict, the registry of spawn pools by name behind PoolManager.Pools.
using System.Collections.Generic;

namespace PathologicalGames
{
	public class SpawnPoolsDict : Dictionary<string, SpawnPool>
	{
	}
}
