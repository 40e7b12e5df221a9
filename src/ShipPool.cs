/*
 * Wraps the PoolManager pool "ShipPool" so that ships are spawned from its "Ship" prefab and
 * returned to it. The constructor looks both up, so that pool must already exist. CheckPool adds
 * five inactive ships to shipListPool when it holds fewer than two, and trims it to allShipCount
 * plus 10. Trimmed ships are queued and destroyed only when DestroyShip is called.
 */
using UnityEngine;
using System.Collections.Generic;
public class ShipPool{
	public List<GameObject> shipListPool=new List<GameObject>();
	GameObject shipPool;
	public SpawnPool pool;
	Transform prefab;
	List<GameObject> DestroyArrays=new List<GameObject>();
	public ShipPool()
	{
		Init();
	}
	void Init()
	{
		pool=PoolManager.Pools["ShipPool"];
		prefab=pool.prefabs["Ship"];
	}
	
	public GameObject GetAShip()
	{
		GameObject ship=pool.Spawn(prefab).gameObject;
		return ship;
	}
	
	public void AcceptShip(GameObject gobj)
	{
		pool.Despawn(gobj.transform);
		// Scale is reset because a spiralling ship shrinks itself.
		gobj.transform.localScale=Vector3.one;
	}
	
	GameObject InstantiateShip()
	{
		GameObject ship=(GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Ship",typeof(GameObject)),Vector3.zero,Quaternion.identity);
		if(shipPool==null)
		{
			shipPool=new GameObject();
			shipPool.name="ShipPool";
			shipPool.transform.position=new Vector3(0,0,0);
			shipPool.transform.rotation=Quaternion.identity;
			shipPool.transform.localScale=Vector3.one;
		}
		ship.transform.parent=shipPool.transform;
		ship.transform.localPosition=new Vector3(0,0,-1);
		ship.SetActive(false);
		return ship;
	}
	//自动增删
	public void CheckPool()
	{
		if(shipListPool.Count<2)
		{
			for(int i=0;i<5;i++)
			{
				shipListPool.Add(InstantiateShip());
			}
		}
		int maxCount=WholeControl.Instance.allShipCount+10;
		if(shipListPool.Count>maxCount)
		{
			lock(shipListPool)
			{
				// Example: allShipCount 20 gives a cap of 30, so with 34 entries, indices 33 down
				// to 30 are queued in DestroyArrays.
				for(int i=shipListPool.Count-1;i>=maxCount;i--)
				{
					DestroyArrays.Add(shipListPool[i]);
					shipListPool.RemoveAt(i);
				}
			}
		}
	}
	
	public void DestroyShip()
	{
		for(int i=DestroyArrays.Count-1;i>=0;i--)
		{
			GameObject.Destroy(DestroyArrays[i]);
			DestroyArrays.RemoveAt(i);
		}
	}
	public void Clear()
	{
		pool.DespawnAll();
	}
	
}
