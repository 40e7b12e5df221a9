// Stand-in for PathologicalGames SpawnPool, PrefabPool and PrefabsDict: real pooling of instances
// of prefabs (Spawn reuses a despawned instance or makes one; Despawn deactivates it).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A pool of instances, kept under this object's transform (group). Awake takes the name
/// from poolName (if empty: the object's name without "Pool" and "(Clone)"), makes the prefab pools
/// listed in _perPrefabPoolOptions and adds itself to PoolManager.Pools.
/// Prefab fields: poolName, _perPrefabPoolOptions: a list of PrefabPool entries such as
/// {"prefabGO": "res:Prefabs/Ship", "preloadAmount": 5} (or "prefab": "@child" for an object of the
/// same prefab). prefabs[name] is keyed by the prefab object's name.</summary>
public class SpawnPool : MonoBehaviour
{
	public string poolName = "";
	public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();

	/// <summary>The prefabs this pool spawns, by name.</summary>
	public PrefabsDict prefabs = new PrefabsDict();

	internal readonly List<PrefabPool> _prefabPools = new List<PrefabPool>();
	internal readonly List<Transform> _spawned = new List<Transform>();

	public Transform group { get; private set; }

	void Awake()
	{
		group = transform;
		if (poolName == "")
		{
			poolName = group.name.Replace("Pool", "");
			poolName = poolName.Replace("(Clone)", "");
		}
		foreach (PrefabPool option in _perPrefabPoolOptions)
		{
			if (option == null || (option.prefab == null && option.prefabGO == null))
			{
				Debug.LogWarning("SpawnPool " + poolName + ": a PrefabPool has no prefab");
				continue;
			}
			option.inspectorInstanceConstructor();
			CreatePrefabPool(option);
		}
		PoolManager.Pools.Add(this);
	}

	void OnDestroy()
	{
		PoolManager.Pools.Remove(this);
		StopAllCoroutines();
		_spawned.Clear();
		foreach (PrefabPool pool in _prefabPools) pool.SelfDestruct();
		_prefabPools.Clear();
		prefabs._Clear();
	}

	/// <summary>A destroyed pool is unusable (Unity would throw on its transform).</summary>
	void CheckAlive()
	{
		if (this == null) throw new MissingReferenceException("The object of type 'SpawnPool' has been destroyed but you are still trying to access it.");
	}

	public void CreatePrefabPool(PrefabPool prefabPool)
	{
		CheckAlive();
		if (GetPrefabPool(prefabPool.prefab) != null)
			throw new Exception("Prefab '" + prefabPool.prefab.name + "' is already in SpawnPool '" + poolName + "'. Prefabs can be in more than 1 SpawnPool but cannot be in the same SpawnPool twice.");
		prefabPool.spawnPool = this;
		_prefabPools.Add(prefabPool);
		prefabs._Add(prefabPool.prefab.name, prefabPool.prefab);
		if (!prefabPool.preloaded) prefabPool.PreloadInstances();
	}

	public PrefabPool GetPrefabPool(Transform prefab)
	{
		if (prefab == null) return null;
		foreach (PrefabPool p in _prefabPools) if (p.prefabGO == prefab.gameObject) return p;
		return null;
	}

	public Transform Spawn(Transform prefab) { return Spawn(prefab, Vector3.zero, Quaternion.identity); }
	public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab, pos, rot, null); }
	/// <summary>An instance of prefab at pos/rot, active (OnEnable has run), under parent or the group.
	/// A despawned instance is reused (its scale is left as it was); otherwise a new one is made (a new
	/// one asked for at the origin is put at the group's position and rotation). With
	/// limitInstances the oldest spawned instance is reused first when limitFIFO is set, else null.</summary>
	public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
	{
		CheckAlive();
		PrefabPool prefabPool = GetPrefabPool(prefab);
		if (prefabPool == null)
		{
			prefabPool = new PrefabPool(prefab);
			CreatePrefabPool(prefabPool);
		}
		Transform inst = prefabPool.SpawnInstance(pos, rot);
		if (inst == null) return null;
		if (parent != null) inst.parent = parent;
		else if (inst.parent != group) inst.parent = group;
		_spawned.Add(inst);
		inst.gameObject.BroadcastMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
		return inst;
	}

	/// <summary>Deactivates the instance (OnDisable runs) and keeps it for reuse; an instance this
	/// pool does not know, or one already despawned, only logs an error.</summary>
	public void Despawn(Transform instance)
	{
		bool despawned = false;
		foreach (PrefabPool p in _prefabPools)
		{
			if (p._spawned.Contains(instance)) { despawned = p.DespawnInstance(instance); break; }
			if (p._despawned.Contains(instance))
			{
				Debug.LogError("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " has already been despawned. You cannot despawn something more than once!");
				return;
			}
		}
		if (!despawned)
		{
			Debug.LogError("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " not found in SpawnPool");
			return;
		}
		_spawned.Remove(instance);
	}

	public void DespawnAll()
	{
		foreach (Transform inst in new List<Transform>(_spawned)) Despawn(inst);
	}


	internal void DestroyInstance(GameObject instance) { UnityEngine.Object.Destroy(instance); }
	public override string ToString() { return poolName; }
}

/// <summary>The pool of one prefab: spawned and despawned instances. Fields (set by code or in a
/// SpawnPool's _perPrefabPoolOptions): prefab (Transform) or prefabGO (GameObject, e.g.
/// "res:Prefabs/Ship"), preloadAmount, limitInstances, limitAmount, limitFIFO, cullDespawned,
/// cullAbove, cullDelay (seconds; a pass destroys up to 5).</summary>
[Serializable]
public class PrefabPool
{
	public Transform prefab;
	public GameObject prefabGO;
	public int preloadAmount = 1;
	public bool limitInstances = false;
	public int limitAmount = 100;
	public bool limitFIFO = false;
	public bool cullDespawned = false;
	public int cullAbove = 50;
	public int cullDelay = 60;

	internal SpawnPool spawnPool;
	internal List<Transform> _spawned = new List<Transform>();
	internal List<Transform> _despawned = new List<Transform>();
	bool cullingActive = false;
	bool _preloaded = false;

	public PrefabPool() { }
	public PrefabPool(Transform prefab)
	{
		this.prefab = prefab;
		prefabGO = prefab.gameObject;
	}

	/// <summary>Completes an entry filled from a prefab description.</summary>
	internal void inspectorInstanceConstructor()
	{
		if (prefab == null && prefabGO != null) prefab = prefabGO.transform;
		prefabGO = prefab.gameObject;
		_spawned = new List<Transform>();
		_despawned = new List<Transform>();
	}

	public bool preloaded { get { return _preloaded; } }
	public int totalCount { get { return _spawned.Count + _despawned.Count; } }

	internal void SelfDestruct()
	{
		foreach (Transform inst in _despawned) if (inst != null) UnityEngine.Object.Destroy(inst.gameObject);
		foreach (Transform inst in _spawned) if (inst != null) UnityEngine.Object.Destroy(inst.gameObject);
		_spawned.Clear();
		_despawned.Clear();
		prefab = null;
		prefabGO = null;
		spawnPool = null;
	}

	internal bool DespawnInstance(Transform xform) { return DespawnInstance(xform, true); }
	internal bool DespawnInstance(Transform xform, bool sendEventMessage)
	{
		_spawned.Remove(xform);
		_despawned.Add(xform);
		if (sendEventMessage) xform.gameObject.BroadcastMessage("OnDespawned", spawnPool, SendMessageOptions.DontRequireReceiver);
		xform.gameObject.SetActive(false);
		if (!cullingActive && cullDespawned && totalCount > cullAbove)
		{
			cullingActive = true;
			spawnPool.StartCoroutine(CullDespawned());
		}
		return true;
	}

	IEnumerator CullDespawned()
	{
		yield return new WaitForSeconds(cullDelay);
		while (totalCount > cullAbove)
		{
			for (int i = 0; i < 5; i++)
			{
				if (totalCount <= cullAbove) break;
				if (_despawned.Count > 0)
				{
					Transform inst = _despawned[0];
					_despawned.RemoveAt(0);
					spawnPool.DestroyInstance(inst.gameObject);
				}
			}
			yield return new WaitForSeconds(cullDelay);
		}
		cullingActive = false;
	}

	internal Transform SpawnInstance(Vector3 pos, Quaternion rot)
	{
		if (limitInstances && limitFIFO && _spawned.Count >= limitAmount)
		{
			Transform firstIn = _spawned[0];
			DespawnInstance(firstIn);
			spawnPool._spawned.Remove(firstIn);
		}
		Transform inst;
		if (_despawned.Count == 0)
		{
			inst = SpawnNew(pos, rot);
			// a copy of an inactive template starts inactive: a spawned instance is always active
			if (inst != null) inst.gameObject.SetActive(true);
		}
		else
		{
			inst = _despawned[0];
			_despawned.RemoveAt(0);
			_spawned.Add(inst);
			if (inst == null) throw new MissingReferenceException("Make sure you didn't delete a despawned instance directly.");
			inst.position = pos;
			inst.rotation = rot;
			inst.gameObject.SetActive(true);
		}
		return inst;
	}

	internal Transform SpawnNew() { return SpawnNew(Vector3.zero, Quaternion.identity); }
	internal Transform SpawnNew(Vector3 pos, Quaternion rot)
	{
		if (limitInstances && totalCount >= limitAmount) return null;
		if (pos == Vector3.zero) pos = spawnPool.group.position;
		if (rot == Quaternion.identity) rot = spawnPool.group.rotation;
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefabGO, pos, rot);
		Transform inst = go.transform;
		inst.name += (totalCount + 1).ToString("#000");
		inst.parent = spawnPool.group;
		_spawned.Add(inst);
		return inst;
	}

	/// <summary>Makes preloadAmount instances and despawns them (capped at limitAmount with
	/// limitInstances).</summary>
	internal void PreloadInstances()
	{
		if (_preloaded) return;
		_preloaded = true;
		if (prefab == null) return;
		if (limitInstances && preloadAmount > limitAmount)
		{
			Debug.LogWarning("PrefabPool " + prefab.name + ": preloadAmount " + preloadAmount + " is above limitAmount " + limitAmount + "; preloading " + limitAmount);
			preloadAmount = limitAmount;
		}
		if (cullDespawned && preloadAmount > cullAbove)
			Debug.LogWarning("PrefabPool " + prefab.name + ": preloadAmount is above cullAbove; the extra instances will be culled");
		for (int i = 0; i < preloadAmount; i++)
		{
			Transform inst = SpawnNew();
			if (inst == null) break;
			DespawnInstance(inst, false);
		}
	}
}

/// <summary>The prefabs of a SpawnPool by name (read-only for the game).</summary>
public sealed class PrefabsDict
{
	readonly Dictionary<string, Transform> _prefabs = new Dictionary<string, Transform>();

	public bool ContainsKey(string prefabName) { return _prefabs.ContainsKey(prefabName); }
	public Transform this[string key]
	{
		get
		{
			Transform prefab;
			if (!_prefabs.TryGetValue(key, out prefab))
				throw new KeyNotFoundException("A Prefab with the name '" + key + "' not found. \nPrefabs=" + ToString());
			return prefab;
		}
	}
	internal void _Add(string prefabName, Transform prefab) { _prefabs[prefabName] = prefab; }
	internal void _Clear() { _prefabs.Clear(); }
	public override string ToString() { return "[" + string.Join(", ", _prefabs.Keys) + "]"; }
}
