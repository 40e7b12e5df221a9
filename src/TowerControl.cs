/*
 * Spawns the level's enemy turrets and tracks them in allEnemyTower, exposing itself through the
 * static Instance while enabled. Control builds one turret per entry in the current level's tower
 * data and then adds the enemy HQ. Turrets remove themselves when they die, and Clear destroys the
 * rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class TowerControl : MonoBehaviour
{
    public static TowerControl Instance = null;
    public List <GameObject> allEnemyTower = new List<GameObject>();
    void OnEnable()
    {
        Instance = this;
    }
    void OnDisable()
    {
        Instance = null;
    }
    // Use this for initialization
	void Start ()
	{
	    
	}
	
    // Update is called once per frame
    void Update () 
    {
	
	}

    public void Control()
    {
        for (int i = 0; i < WholeControl.Instance.currLi.allTowerData.Count; i++)
        {
            InstantiateTower(WholeControl.Instance.currLi.allTowerData[i]);
        }
        allEnemyTower.Add(WholeControl.Instance.EnemyHQ);
    }

    /// <summary>
    /// 实例化炮台信息
    /// </summary>
    /// <param name="tower"></param>
    private void InstantiateTower(Tower tower)
    {
        TowerInfo ti = WholeControl.Instance.towerData.allTowerInfo[tower.towerid];
        // The prefab is looked up by the tower info's name and spawned off to the side. It is then
        // parented and moved to the level's position before Init runs.
        GameObject towerObj = Instantiate(Resources.Load("Prefabs/Tower/" + ti.name, typeof(GameObject)), new Vector3(100, 100, 0), Quaternion.identity) as GameObject;
        towerObj.transform.parent = transform;
        towerObj.transform.position = new Vector3((float)tower.position.x, (float)tower.position.y, (float)tower.position.z);
        towerObj.transform.eulerAngles = new Vector3(0, 0, 0);
        towerObj.GetComponent<EnemyTower>().Init(ti);
        allEnemyTower.Add(towerObj);
    }

    public void Clear()
    {
        for (int i = 0; i < allEnemyTower.Count; i++)
        {
            // Only entries that still exist and carry EnemyTower are destroyed, so the HQ entry is
            // not destroyed here. The list is emptied either way.
            if (allEnemyTower[i] != null && allEnemyTower[i].GetComponent<EnemyTower>())
            {
                Destroy(allEnemyTower[i]);
            }
        }
        allEnemyTower.Clear();
    }


}
