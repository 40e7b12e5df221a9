/*
 * Builds the achievement screen and promotes achievements whose condition now holds. Each
 * achievement's slot in ppdata.achieve moves from 0 to 1 when CheckByType finds that its counter
 * has reached the target, and a row moves it to 2 when the reward is claimed. Init rebuilds every
 * row, Check only promotes, and CheckNoneCount promotes, saves and returns how many are claimable.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchieveUIScript : MonoBehaviour {
	public UIGrid uigrid;
	public UIScrollBar uislider;
	public bool isPlayFunction=false;
	public int activeState=-1;
	public UILabel diamond;
	public UILabel tggq,xmdr,shytswq,xmdxdr;
	public GameObject m_AchieveDraggle;
	public GameObject m_dragContext;
	public GameObject m_Spritebg;
	
	void Awake()
	{
	}
	
	public void Init()
	{
		Clear();
		// Shows CurrentGameLevel minus one, so level 5 shows 4.
		tggq.text=(WholeControl.Instance.ppdata.CurrentGameLevel-1)+"";
		xmdr.text=WholeControl.Instance.ppdata.EnemyCount.ToString();
		shytswq.text=WholeControl.Instance.ppdata.PropCount.ToString();
		xmdxdr.text=WholeControl.Instance.ppdata.EnemyBossCount.ToString();
		uislider.scrollValue=0;

		for(int i=0;i<WholeControl.Instance.achieveData.allAchieveInfo.Count;i++)
		{
			if(WholeControl.Instance.ppdata.achieve[i]==0)
			{
				// Promotion here changes only the in-memory state; AchieveSave is called by
				// CheckNoneCount and by the row's GetReward.
				if(CheckByType(WholeControl.Instance.achieveData.allAchieveInfo[i].variable,WholeControl.Instance.achieveData.allAchieveInfo[i].count))
				{
					WholeControl.Instance.ppdata.achieve[i]=1;
				}
			}
			GameObject gobj=(GameObject)Instantiate(Resources.Load("Prefabs/UI/AchieveItem"),Vector3.zero,Quaternion.identity);
			gobj.transform.parent=uigrid.transform;
			gobj.transform.localPosition=Vector3.zero;
			gobj.transform.localScale=Vector3.one;
			AchieveItemScript ais=gobj.GetComponent<AchieveItemScript>();
			// Passing i lets the row read and write the same slot of ppdata.achieve.
			ais.Init(this,WholeControl.Instance.achieveData.allAchieveInfo[i],i);
		}
		uigrid.repositionNow=true;
		uislider.scrollValue=0;
	}
	void Clear()
	{
		// Destroy takes effect at the end of the frame, so childCount stays fixed while this loop
		// runs and each old row is visited.
		for(int i=0;i<uigrid.transform.childCount;i++)
		{
			Destroy(uigrid.transform.GetChild(i).gameObject);
		}
	}
	public void ChangeDiamond()
	{
		diamond.text=WholeControl.Instance.ppdata.CurrentDiamond.ToString();
	}
	
	public void Check()
	{
		for(int i=0;i<WholeControl.Instance.achieveData.allAchieveInfo.Count;i++)
		{
			if(WholeControl.Instance.ppdata.achieve[i]==0)
			{
				if(CheckByType(WholeControl.Instance.achieveData.allAchieveInfo[i].variable,WholeControl.Instance.achieveData.allAchieveInfo[i].count))
				{
					WholeControl.Instance.ppdata.achieve[i]=1;
				}
			}
		}
	}
	
	public int CheckNoneCount()
	{
		int claimableCount=0;
		for(int i=0;i<WholeControl.Instance.achieveData.allAchieveInfo.Count;i++)
		{
			if(WholeControl.Instance.ppdata.achieve[i]==0)
			{
				if(CheckByType(WholeControl.Instance.achieveData.allAchieveInfo[i].variable,WholeControl.Instance.achieveData.allAchieveInfo[i].count))
				{
					WholeControl.Instance.ppdata.achieve[i]=1;
					WholeControl.Instance.ppdata.AchieveSave();
					// A just-promoted achievement counts at once, along with those already at
					// state 1; claimed ones at state 2 are not counted.
					claimableCount++;
				}
			}else if(WholeControl.Instance.ppdata.achieve[i]==1)
			{
				claimableCount++;
			}
		}
		return claimableCount;
	}
	
	bool CheckByType(string type,float count)
	{
		// Each case compares one player counter with count, and an unknown type never completes.
		// LevelCount needs GameLevelPlayCount[29] strictly above count. UnLockShipCount ignores
		// count and checks only that slot 5 of CurrentShips is above -1.
		switch(type)
		{
		case "WinCount":
			if(WholeControl.Instance.ppdata.GameLevelPlayCount[0]>=(int)count)
			{
				return true;
			}
			break;
		case "EnemyCount":
			if(WholeControl.Instance.ppdata.EnemyCount>=count)
			{
				return true;
			}
			break;
		case "Diamond":
			if(WholeControl.Instance.ppdata.CurrentDiamond>=count)
			{
				return true;
			}
			break;
		case "EnemyBossCount":
			if(WholeControl.Instance.ppdata.EnemyBossCount>=count)
			{
				return true;
			}
			break;
		case "PropCount":
			if(WholeControl.Instance.ppdata.PropCount>=count)
			{
				return true;
			}
			break;
		case "UnLockShipCount":
			if(WholeControl.Instance.ppdata.CurrentShips[5]>-1)
			{
				return true;
			}
			break;
		case "LevelCount":
			if(WholeControl.Instance.ppdata.GameLevelPlayCount[29]>(int)count)
			{
				return true;
			}
			break;
		}
		return false;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
