// Stand-in for the spawn pool plug-in: a pool makes a new object with the builder that the host
// registered for the prefab name, as the scene's pool settings would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    public class SpawnPool
    {
        public readonly Dictionary<string, Func<Transform>> prefabs = new Dictionary<string, Func<Transform>>();

        public Transform Spawn(string prefabName) => prefabs[prefabName]();
    }
}
