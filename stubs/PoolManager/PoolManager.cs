// Stand-in for PathologicalGames PoolManager (global namespace here, as the game uses it):
// PoolManager.Pools, the registry of the scene's SpawnPools by name.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
	public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

/// <summary>The SpawnPools by poolName. A SpawnPool adds itself in Awake and leaves in OnDestroy;
/// Create(name) makes an object "&lt;name&gt;Pool" with a SpawnPool (so its name is name), Destroy(name)
/// frees the name at once and destroys the pool's object at the end of the frame. Pools of a scene
/// the player loop has cleared drop out by themselves.</summary>
public sealed class SpawnPoolsDict
{
	readonly Dictionary<string, SpawnPool> _pools = new Dictionary<string, SpawnPool>();

	void Prune()
	{
		foreach (KeyValuePair<string, SpawnPool> kv in new List<KeyValuePair<string, SpawnPool>>(_pools))
			if ((object)kv.Value == null || !StandInScene.Alive(kv.Value)) _pools.Remove(kv.Key);
	}

	public SpawnPool Create(string poolName)
	{
		GameObject owner = new GameObject(poolName + "Pool");
		return owner.AddComponent<SpawnPool>();
	}

	public bool Destroy(string poolName)
	{
		Prune();
		SpawnPool pool;
		if (!_pools.TryGetValue(poolName, out pool))
		{
			Debug.LogError("PoolManager: Unable to destroy '" + poolName + "'. Not in PoolManager");
			return false;
		}
		UnityEngine.Object.Destroy(pool.gameObject);
		// the name is free for a new pool made in the same frame
		_pools.Remove(poolName);
		return true;
	}

	internal void Add(SpawnPool spawnPool)
	{
		Prune();
		if (_pools.ContainsKey(spawnPool.poolName))
		{
			Debug.LogError("A pool with the name '" + spawnPool.poolName + "' already exists. This should only happen if a SpawnPool with the same name is added to a scene more than once.");
			return;
		}
		_pools.Add(spawnPool.poolName, spawnPool);
	}

	/// <summary>A SpawnPool leaving (its OnDestroy); a pool Destroy already took out is not listed.</summary>
	internal void Remove(SpawnPool spawnPool)
	{
		SpawnPool listed;
		if (_pools.TryGetValue(spawnPool.poolName, out listed) && (object)listed == spawnPool) _pools.Remove(spawnPool.poolName);
	}

	public bool ContainsKey(string poolName) { Prune(); return _pools.ContainsKey(poolName); }
	public SpawnPool this[string key]
	{
		get
		{
			Prune();
			SpawnPool pool;
			if (!_pools.TryGetValue(key, out pool))
				throw new KeyNotFoundException("A Pool with the name '" + key + "' not found. \nPools=" + ToString());
			return pool;
		}
	}
	public override string ToString() { Prune(); return "[" + string.Join(", ", _pools.Keys) + "]"; }
}
