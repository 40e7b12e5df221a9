/*
 * A singleton wrapper around the PoolManager pool named hitparticle, used for hit effects and
 * particle bullets. Instance is set in OnEnable and cleared in OnDisable. Init rebuilds the pool
 * and, when ispool is true, registers the two effect prefabs with instance limits. Spawn can also
 * register pship-prefixed prefabs from Resources on first use.
 */
using System;
using UnityEngine;

public class LowQulityPool : MonoBehaviour {
    private static LowQulityPool instance;

    public bool isUserPool;

    public ParticleSystem xiaohuohua;

    public Transform dahuohua;

    private SpawnPool pool;

    public static LowQulityPool Instance {
        get {
            return instance;
        }
    }

    public LowQulityPool() {
    }

    private void OnEnable() {
        instance = this;
    }

    private void OnDisable() {
        instance = null;
    }

    public void Init(bool ispool) {
        CreatePool("hitparticle");
        this.isUserPool = ispool;
        if (isUserPool) {
		    AddPrefab(xiaohuohua.transform,50);
			AddPrefab(dahuohua.transform,100);
		}
    }
    
    /// <summary>
    /// Preloads 5 instances, culls despawned instances above 10 with a cull delay of 1, and caps
    /// live instances at limit, reusing the oldest when full (limitFIFO).
    /// </summary>
    private void AddPrefab(Transform prefab,int limit) {
		PrefabPool prefabPool = new PrefabPool(prefab);
		prefabPool.preloadAmount = 5;
		prefabPool.cullDespawned = true;
		prefabPool.cullAbove = 10;
		prefabPool.cullDelay = 1;
		prefabPool.limitInstances = true;
		prefabPool.limitAmount = limit;
		prefabPool.limitFIFO = true;
		pool.CreatePrefabPool(prefabPool);
	}

    private void CreatePool(string name) {
        // Any existing hitparticle pool, and the first child of this object, are removed before
        // the new pool is created, so Init can run more than once.
        if (PoolManager.Pools.ContainsKey("hitparticle")) {
            PoolManager.Pools.Destroy("hitparticle");
        }
        if (this.transform.transform.childCount > 0) {
            UnityEngine.Object.Destroy(this.transform.GetChild(0).gameObject);
        }
        pool = PoolManager.Pools.Create(name);
        this.pool.group.parent = base.transform;
        this.pool.group.localPosition = new Vector3(1.5f, 0f, 0f);
        this.pool.group.localRotation = Quaternion.identity;
    }

    public Transform Spawn(string name) {
        // Only names starting with pship are registered on demand from Prefabs/Particles, with a
        // limit of 100. Any other name is looked up as already registered.
        if (!pool.prefabs.ContainsKey(name) && name.StartsWith("pship")) {
            AddPrefab(((GameObject)Resources.Load("Prefabs/Particles/" + name)).transform,100); 
        }
        return pool.Spawn(pool.prefabs[name]);
    }

    public void Despawn(Transform prefab) {
        pool.Despawn(prefab);
    }

    public void Clear() {
        if (PoolManager.Pools.ContainsKey("hitparticle")) {
            PoolManager.Pools.Destroy("hitparticle");
        }
    }

    private void Update() {
    }
}
