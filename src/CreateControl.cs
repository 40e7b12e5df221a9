using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's ship production: each ship paid for on the battle bar comes out createCD seconds
/// of battle time later, near the player's base.
/// </summary>
public class CreateControl : MonoBehaviour {
	public List<PlayerInfo> createLists = new List<PlayerInfo>();//建造中的舰船
	public List<float> createTimes = new List<float>();//建造完成的时间

	void OnDisable()
	{
		ShipControl.HandleUpdate -= FixdUpdate;
	}

	public void Starts()//开始建造
	{
		ShipControl.HandleUpdate += FixdUpdate;
	}

	public void Clear()
	{
		ShipControl.HandleUpdate -= FixdUpdate;
		createLists.Clear();
		createTimes.Clear();
	}

	public void Add(PlayerInfo pi)
	{
		createLists.Add(pi);
		createTimes.Add(ShipControl.TotalTime + (float)pi.createCD);
	}

	private void FixdUpdate(GameObject e)
	{
		for (int i = 0; i < createLists.Count; i++)
		{
			if (ShipControl.TotalTime >= createTimes[i])
			{
				CreateShip(createLists[i]);
				createLists.RemoveAt(i);
				createTimes.RemoveAt(i);
				i--;
			}
		}
	}

	private void CreateShip(PlayerInfo pi)
	{
		GameObject shipObj = WholeControl.Instance.shipPool.GetAShip();
		shipObj.transform.position = new Vector3(Random.Range(-5f, 5f),
											   WholeControl.Instance.PlayerHQ.transform.position.y - 3 + Random.Range(-1f, 1f),
											   -1);
		shipObj.GetComponent<ShipMove>().Init(pi);
	}
}
