// Pool library stand-in: PrefabPool, one prefab's options in a SpawnPool (a JSON object of these fields in
// prefab files, e.g. { "prefab": "@Prefab/Path/Brick10" }).
using UnityEngine;

namespace PathologicalGames
{
	[System.Serializable]
	public class PrefabPool
	{
		public Transform prefab;
	}
}
