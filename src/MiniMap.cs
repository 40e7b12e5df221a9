using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 小地图: one point per ship, tower and boss on the field, placed at its world position times
/// scale under this object. Ships add themselves on every Init; entries that are destroyed,
/// inactive (back in the pool) or added twice are dropped here.
/// </summary>
public class MiniMap : MonoBehaviour {
	public static MiniMap instance = null;

	public List<GameObject> shiplists = new List<GameObject>();

	public GameObject playerPoint;//我方的点(模板)
	public GameObject enemyPoint;//敌方的点(模板)
	public float scale = 1f;//世界坐标到小地图的比例

	private List<GameObject> playerPoints = new List<GameObject>();
	private List<GameObject> enemyPoints = new List<GameObject>();

	void OnEnable()
	{
		instance = this;
	}

	void OnDisable()
	{
		instance = null;
	}

	// Update is called once per frame
	void LateUpdate () {
		for (int i = shiplists.Count - 1; i >= 0; i--)
		{
			if (shiplists[i] == null || !shiplists[i].activeInHierarchy || shiplists.IndexOf(shiplists[i]) < i)
			{
				shiplists.RemoveAt(i);
			}
		}
		int playerNum = 0;
		int enemyNum = 0;
		for (int i = 0; i < shiplists.Count; i++)
		{
			GameObject point;
			if (shiplists[i].tag == "Player")
			{
				point = GetPoint(playerPoints, playerPoint, playerNum++);
			}
			else
			{
				point = GetPoint(enemyPoints, enemyPoint, enemyNum++);
			}
			Vector3 pos = shiplists[i].transform.position;
			point.transform.localPosition = new Vector3(pos.x * scale, pos.y * scale, 0);
		}
		HidePoints(playerPoints, playerNum);
		HidePoints(enemyPoints, enemyNum);
	}

	private GameObject GetPoint(List<GameObject> points, GameObject template, int index)
	{
		if (index >= points.Count)
		{
			GameObject point = (GameObject)Instantiate(template);
			point.transform.parent = transform;
			point.transform.localScale = template.transform.localScale;
			points.Add(point);
		}
		points[index].SetActive(true);
		return points[index];
	}

	private void HidePoints(List<GameObject> points, int count)
	{
		for (int i = count; i < points.Count; i++)
		{
			points[i].SetActive(false);
		}
	}
}
