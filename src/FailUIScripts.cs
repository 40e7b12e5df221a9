using System;

using UnityEngine;

public class FailUIScripts : MonoBehaviour {
	public FailClass fc = new FailClass();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Init(){
		fc.Init();
	}
}

[Serializable]
public class FailClass{
	public UILabel alltime;
	public UILabel enemycount;
	public UILabel playercount;
	public UILabel diamondreward;

	/// <summary>
	/// Shows the battle's time and counts and pays the level's failReward. The kills and items
	/// used still count toward the achievements.
	/// </summary>
	public void Init(){
		alltime.text = ((int)(ShipControl.TotalTime / 60)).ToString("00") + ":" + ((int)(ShipControl.TotalTime % 60)).ToString("00");
		enemycount.text = WholeControl.Instance.grc.enemyCount.ToString();
		playercount.text = WholeControl.Instance.grc.playerCount.ToString();

		double diamondReward = WholeControl.Instance.currLi.failReward;
		diamondreward.text = diamondReward.ToString();
		WholeControl.Instance.bub.AddDiamond((float)diamondReward);

		TDGAVirtualCurrency.OnReward(diamondReward,"Stage " + WholeControl.Instance.currLi.id + " Fail");

		WholeControl.Instance.ppdata.EnemyCount += WholeControl.Instance.grc.enemyCount;
		WholeControl.Instance.ppdata.EnemyBossCount += WholeControl.Instance.grc.bossCount;
		WholeControl.Instance.ppdata.PropCount += WholeControl.Instance.grc.propCount;
	}
}
