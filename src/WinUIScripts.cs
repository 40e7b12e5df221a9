/*
 * Fills the victory panel and applies the rewards of a won level through the serializable WinClass
 * that WinUIScripts holds. WinClass.Init reads the battle record and the current level from
 * WholeControl.Instance, then grants diamonds, updates play counts and lifetime statistics, and
 * saves them. It then picks which buttons and ship preview to show, based on the guide stage and
 * level. It may grant a random item, and finally it unlocks the next level.
 */
using System;

using UnityEngine;

using LitJson;


public class WinUIScripts : MonoBehaviour {
	public WinClass wc = new WinClass();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Init(){
		wc.Init();
	}
}

[Serializable]
public class WinClass{
	public UILabel alltime;
	public UILabel enemycount;
	public UILabel playercount;
	public UISprite propsprite;
	public UILabel propreward;
	public UILabel diamondreward;
	public GameObject gonext;
	public GameObject gonext2;
	public GameObject gobase;
	public GameObject gobaseandlook;
	public tk2dSprite shipShow;
	public UILabel showLabel;

	public void Init(){
		Debug.Log("something will be print~!");
		// TotalTime is in seconds and is shown as mm:ss; for example, 125 seconds becomes "02:05".
		alltime.text = ((int)(ShipControl.TotalTime / 60)).ToString("00") + ":" + ((int)(ShipControl.TotalTime % 60)).ToString("00");
		enemycount.text = WholeControl.Instance.grc.enemyCount.ToString();
		playercount.text = WholeControl.Instance.grc.playerCount.ToString();

		double diamondReward = 0;
		// The play count is read before it is incremented below, so the first win pays
		// firstWinReward and every later win pays secondWinReward.
		if(WholeControl.Instance.ppdata.GameLevelPlayCount[WholeControl.Instance.currGameLevelId]>0){
			diamondReward = WholeControl.Instance.currLi.secondWinReward;
		}else{
			diamondReward = WholeControl.Instance.currLi.firstWinReward;
		}

		diamondreward.text = diamondReward.ToString();
		WholeControl.Instance.bub.AddDiamond((float)diamondReward);
		
		TDGAVirtualCurrency.OnReward(diamondReward,"Stage " + WholeControl.Instance.currLi.id + " Win");
		WholeControl.Instance.ppdata.GameLevelPlayCount[WholeControl.Instance.currGameLevelId]++;
        // The stage is reported only on the first win, when the count has just reached 1, using
        // the one-based level number.
        if (WholeControl.Instance.ppdata.GameLevelPlayCount[WholeControl.Instance.currGameLevelId] == 1)
        {
            TalkingDataSDK.Instance.UploadStage(WholeControl.Instance.currGameLevelId + 1);
        }
		WholeControl.Instance.ppdata.GamelevelPlayCountSave();

        // These lifetime totals are added to ppdata here, but this method does not save them.
        WholeControl.Instance.ppdata.EnemyCount+= WholeControl.Instance.grc.enemyCount;
        WholeControl.Instance.ppdata.EnemyBossCount += WholeControl.Instance.grc.bossCount;
        WholeControl.Instance.ppdata.PropCount += WholeControl.Instance.grc.propCount;
		
		// Guide stages 4, 6, 8, 10 and 12 each pair with one level id. When the pair matches, the
		// next-level buttons are hidden, gobaseandlook is shown, and newerLead moves on by one, so
		// each branch can fire only once. Most branches also show a ship sprite and set a
		// CurrentShips entry to 0 before saving.
		if(WholeControl.Instance.ppdata.newerLead == 4 && WholeControl.Instance.currGameLevelId == 1){
            gonext.SetActive(false);
			gonext2.gameObject.SetActive(false);
			gobase.SetActive(false);
			gobaseandlook.SetActive(true);
			shipShow.gameObject.SetActive(false);
            showLabel.gameObject.SetActive(true);
            WholeControl.Instance.ppdata.newerLead+=1;
		}else if(WholeControl.Instance.ppdata.newerLead == 6 && WholeControl.Instance.currGameLevelId == 4){
			propsprite.gameObject.SetActive(false);
			propreward.gameObject.SetActive(false);
            gonext.SetActive(false);
            gonext2.gameObject.SetActive(false);
            gobase.SetActive(false);
            gobaseandlook.SetActive(true);
            shipShow.SetSprite("pship3-1");
            shipShow.Build();
            shipShow.gameObject.SetActive(true);
            WholeControl.Instance.ppdata.CurrentShips[2]=0;
            WholeControl.Instance.ppdata.ShipSave();
            WholeControl.Instance.ppdata.newerLead+=1;
		}else if(WholeControl.Instance.ppdata.newerLead == 8 && WholeControl.Instance.currGameLevelId == 8){
            propsprite.gameObject.SetActive(false);
            propreward.gameObject.SetActive(false);
            gonext.SetActive(false);
            gonext2.gameObject.SetActive(false);
            gobase.SetActive(false);
            gobaseandlook.SetActive(true);
            shipShow.SetSprite("pship4-1");
            shipShow.Build();
            shipShow.gameObject.SetActive(true);
            WholeControl.Instance.ppdata.CurrentShips[3]=0;
            WholeControl.Instance.ppdata.ShipSave();
            WholeControl.Instance.ppdata.newerLead+=1;
        }else if(WholeControl.Instance.ppdata.newerLead == 10 && WholeControl.Instance.currGameLevelId == 14){
            propsprite.gameObject.SetActive(false);
            propreward.gameObject.SetActive(false);
            gonext.SetActive(false);
            gonext2.gameObject.SetActive(false);
            gobase.SetActive(false);
            gobaseandlook.SetActive(true);
            shipShow.SetSprite("pship5-1");
            shipShow.Build();
            shipShow.gameObject.SetActive(true);
            WholeControl.Instance.ppdata.CurrentShips[4]=0;
            WholeControl.Instance.ppdata.ShipSave();
            WholeControl.Instance.ppdata.newerLead+=1;
        }else if(WholeControl.Instance.ppdata.newerLead == 12 && WholeControl.Instance.currGameLevelId == 20){
            propsprite.gameObject.SetActive(false);
            propreward.gameObject.SetActive(false);
            gonext.SetActive(false);
            gonext2.gameObject.SetActive(false);
            gobase.SetActive(false);
            gobaseandlook.SetActive(true);
            shipShow.SetSprite("pship6-1");
            shipShow.Build();
            shipShow.gameObject.SetActive(true);
            WholeControl.Instance.ppdata.CurrentShips[5]=0;
            WholeControl.Instance.ppdata.ShipSave();
            WholeControl.Instance.ppdata.newerLead+=1;
        }else{
			propsprite.gameObject.SetActive(true);
			propreward.gameObject.SetActive(true);
			gobase.SetActive(true);
			gobaseandlook.SetActive(false);
            showLabel.gameObject.SetActive(false);
          
			shipShow.gameObject.SetActive(false);
            // Below level id 29 one next button is shown: gonext once the guide is past stage 3,
            // otherwise gonext2. From level id 29 on, neither is shown.
            if (WholeControl.Instance.currGameLevelId < 29) {
                if (WholeControl.Instance.ppdata.newerLead > 3) 
                {
                    gonext.gameObject.SetActive (true);
                    gonext2.gameObject.SetActive (false);
                } 
                else 
                {
                    gonext2.gameObject.SetActive (true);
                    gonext.gameObject.SetActive (false);
                }
            }else{
                gonext.gameObject.SetActive(false);
                gonext2.gameObject.SetActive(false);
            }
            
		}
        // The first level and a new ship's unlock view never grant a random item.
        if(WholeControl.Instance.currGameLevelId > 0 && !shipShow.gameObject.activeSelf)
		    RandomProperty ();
        else
        {
            propsprite.gameObject.SetActive(false);
            propreward.gameObject.SetActive(false);
        }

        // Progress advances only when the level just won is the furthest one unlocked, and only
        // while its id is below 30; for example, winning id 5 with CurrentGameLevel 6 raises it to
        // 7.
        if(WholeControl.Instance.currGameLevelId + 1 == WholeControl.Instance.ppdata.CurrentGameLevel )
        {
            if(WholeControl.Instance.currGameLevelId < 30)
            {
                WholeControl.Instance.ppdata.CurrentGameLevel++;
            }
        }
	
	}

	private void RandomProperty(){
		// Range with int bounds excludes the upper bound, giving 0 to 4; index 4 means no item, a
		// 1-in-5 chance.
		int propertyIndex = UnityEngine.Random.Range(0,5);
		if(propertyIndex == 4){
			propreward.gameObject.SetActive(false);
			propsprite.gameObject.SetActive(false);
		}else{
			propreward.gameObject.SetActive(true);
			propsprite.gameObject.SetActive(true);
            // The item info is looked up by type index and by the player's current level for that
            // type; a null result is only logged, and the reward still goes ahead.
            ProptyInfo info = WholeControl.Instance.proptyData.allProptyInfo[propertyIndex.ToString()][WholeControl.Instance.ppdata.CurrentPropertys[propertyIndex]];

            if(info == null){
                Debug.LogError("P Name is Error~!");
            }
			propsprite.spriteName = GetNameByID(propertyIndex);
			// Range(1,3) gives 1 or 2 items.
			int count = UnityEngine.Random.Range(1,3);
			propreward.text = "X" + count;
			// Counts are capped at 999; for example, 998 + 2 stores 999. At 999 or more, nothing
			// is added or saved.
			if(WholeControl.Instance.ppdata.PropertyCounts[propertyIndex]<999){
                WholeControl.Instance.ppdata.PropertyCounts[propertyIndex] = (WholeControl.Instance.ppdata.PropertyCounts[propertyIndex] + count) <= 999? (WholeControl.Instance.ppdata.PropertyCounts[propertyIndex] + count) : 999;
				WholeControl.Instance.ppdata.PropertyCountSave();
			}
		}
	}

	/// <summary>
	/// Maps item types 0 to 3 to their icon sprite names; any other id gives an empty name.
	/// </summary>
	private string GetNameByID (int selectID)
	{
		switch (selectID) {
            case 0:
                return "eff_1";
            case 1:
                return "gmenu19";
            case 2:
                return "gmenu6";
            case 3:
                return "gmenu18";
            default:
                return string.Empty;
            }
	}
}
