/*
 * Hands out and takes back bullet GameObjects from the PoolManager pool named BulletPool,
 * configuring each one from a WeaponInfo before returning it active. Sprite bullets (type 0) are
 * spawned from that pool's Bullet prefab, and particle bullets (type 1) come from LowQulityPool.
 * Both then get their WeaponInfo attached and, optionally, a trail loaded from Resources.
 * AcceptBullet and Clear hand objects back to the pool. InstantiateBullet and CheckPool keep a
 * separate list of inactive Bullet prefab copies under a BulletPool container object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BulletPool {
    private GameObject bulletPool;

    public List<GameObject> bulletListPool;

    public SpawnPool pool;

    private Transform prefab;

    /// <summary>
    /// Init runs in the constructor, so the BulletPool pool, with a Bullet prefab, must already
    /// exist in PoolManager when this object is created.
    /// </summary>
    public BulletPool() {
        this.bulletListPool = new List<GameObject>();
        this.Init();
    }

    private void Init() {
        this.pool = PoolManager.Pools["BulletPool"];
        this.prefab = this.pool.prefabs["Bullet"];
    }

    public GameObject GetABullet(WeaponInfo wi) {
        GameObject nObj = null;
        if (wi.type == 0) {
            nObj = this.pool.Spawn(this.prefab).gameObject;
            // The uniform scale comes from wi.scale, and the tk2d sprite is switched to
            // wi.pictureName and rebuilt.
            nObj.transform.localScale = new Vector3((float)wi.scale, (float)wi.scale, (float)wi.scale);
			nObj.GetComponent<tk2dSprite>().SetSprite(wi.pictureName);
            nObj.GetComponent<tk2dSprite>().Build();
        } else if (wi.type == 1) {
            nObj = this.GetParticle(wi.particleName);
            if (nObj.GetComponent<tk2dTiledSprite>()) {
                // A tiled sprite keeps its width but has its height reset to 0 before it is
                // rebuilt.
                nObj.GetComponent<tk2dTiledSprite>().dimensions = new Vector2(nObj.GetComponent<tk2dTiledSprite>().dimensions.x, 0f);
                nObj.GetComponent<tk2dTiledSprite>().Build();
            }
        }
        nObj.GetComponent<Bullet>().wi = wi;
        // Pooled objects are reused, so the game object of the first TrailRenderer found among the
        // children is destroyed before a new trail may be attached.
        if (nObj.gameObject.GetComponentInChildren<TrailRenderer>()) {
            UnityEngine.Object.Destroy(nObj.gameObject.GetComponentInChildren<TrailRenderer>().gameObject);
        }
        // A trail is added only when wi.trailName is not empty and LowQulityPool is not in pooled
        // mode. It is parented at local z 0.2 and starts inactive.
        if (wi.trailName != string.Empty && !LowQulityPool.Instance.isUserPool) {
            Transform trail = this.GetTrail(wi.trailName).transform;
			trail.parent = nObj.transform;
			trail.transform.localPosition = new Vector3(0f,0f,0.2f);
			trail.transform.localRotation = Quaternion.identity;
			trail.gameObject.SetActive(false);
        }
        nObj.SetActive(true);
        return nObj;
    }

    public void AcceptBullet(GameObject gobj) {
        if (gobj.gameObject.GetComponentInChildren<TrailRenderer>()) {
            UnityEngine.Object.Destroy(gobj.gameObject.GetComponentInChildren<TrailRenderer>().gameObject);
        }
        pool.Despawn(gobj.transform);
    }

    private GameObject GetParticle(string pName) {
        Transform p = LowQulityPool.Instance.Spawn(pName);
        p.gameObject.transform.localPosition = Vector3.zero;
        return p.gameObject;
    }

    private GameObject GetTrail(string pName) {
        GameObject trail = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Trails/" + pName, typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity);
        trail.transform.localPosition = Vector3.zero;
        return trail;
    }

    private GameObject InstantiateBullet() {
        GameObject bullet = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Bullet", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity);
        if (bulletPool == null) {
            this.bulletPool = new GameObject();
            this.bulletPool.name = "BulletPool";
            this.bulletPool.transform.position = new Vector3(100f, 100f, 0f);
            this.bulletPool.transform.rotation = Quaternion.identity;
            this.bulletPool.transform.localScale = Vector3.one;
        }
        bullet.transform.parent = this.bulletPool.transform;
        bullet.transform.localPosition = new Vector3(0f, 0f, -1f);
        bullet.SetActive(false);
        return bullet;
    }

    /// <summary>
    /// Adds 5 copies when the list holds fewer than 2, then trims from the end down to allShipCount
    /// * 2 + 10; with 20 ships the cap is 50.
    /// </summary>
    private void CheckPool() {
        if (this.bulletListPool.Count < 2) {
            for (int i = 0; i < 5; i++) {
                this.bulletListPool.Add(this.InstantiateBullet());
            }
        }
        int maxCount = WholeControl.Instance.allShipCount * 2 + 10;
        if (this.bulletListPool.Count > maxCount) {
            for (int i = this.bulletListPool.Count - 1; i >= maxCount; i--) {
                UnityEngine.Object.Destroy(this.bulletListPool[i]);
                this.bulletListPool.RemoveAt(i);
            }
        }
    }

    public void Clear() {
        this.pool.DespawnAll();
        this.bulletListPool.Clear();
        UnityEngine.Object.Destroy(this.bulletPool);
    }
}
