/*
 * Drives the ship upgrade screen: a centre panel with the selected ship's stats and upgrade cost,
 * a bottom row with one slot per ship, an achievement badge and the newcomer tutorial. Ship data
 * comes from ppdata.CurrentShips, the saved level per ship index with -1 for locked ships. That
 * level picks an entry from playerData.allPlayerInfo, keyed by the ship id as a string with one
 * PlayerInfo per level. Button handlers change the selection or buy the next level, and both set
 * isClick, which NewerLead reads every frame together with ppdata.newerLead and stepNum. Update
 * also slides the centre ship sprite towards showSpriteShipPos after a selection.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

[System.Serializable]
public class CenterDownScript : MonoBehaviour
{
    /// <summary>
    /// Index into ppdata.CurrentShips of the ship in the centre panel; LevelUp upgrades this ship.
    /// </summary>
    public int currShipId = 0;

    [System.Serializable]
    public class CenterInfoData {
        public UILabel shipLevel;
        public UILabel shipBlood;
        public UILabel shipAttack;
        public UILabel shipSpeed;
        public UILabel shipDefence;
        public UILabel shipArea;
        public tk2dSprite currSpriteShip;
        public UILabel shipUpConsume;
        public UILabel shipInfoShow;
        public UILabel DiamondValue;
        public UILabel consumeLabel;
        public UISprite upgradeLabel;
        public UISprite upgrademaxlv;
        public UISprite diamondSprite;
        public UIButton upgradeButton;

        /// <summary>
        /// Pos is used only when isMove is true: the sprite then jumps to Pos at z -60, and Update
        /// slides it towards showSpriteShipPos. The ship needs a saved level of 0 or more, since
        /// that level indexes its PlayerInfo list.
        /// </summary>
        public void Init(int currshipid, Vector3 Pos, bool isMove)
        {
            int currLevel = WholeControl.Instance.ppdata.CurrentShips[currshipid];
            PlayerInfo info = WholeControl.Instance.playerData.allPlayerInfo[currshipid.ToString()][currLevel];
            shipLevel.text = info.level.ToString();
            shipBlood.text = info.blood.ToString();
            // Ship id 4 shows its power alone; every other ship shows power times wCount, e.g.
            // power 12 with wCount 3 shows 36.
            if(info.id == 4)
            {
                shipAttack.text = info.power.ToString();
            }
            else
            {
                shipAttack.text = (info.power*info.wCount).ToString();
            }
            // moveSpeed is already a two-decimal string when it reaches string.Format, so 1.5
            // shows as 1.50.
            shipSpeed.text = string.Format("{0:.00}", info.moveSpeed.ToString("f2"));
            shipDefence.text = info.defence.ToString();
            shipArea.text = info.attackArea.ToString();
            currSpriteShip.SetSprite(info.pictureName);
            currSpriteShip.Build();
            if(isMove)
            {
                currSpriteShip.transform.position = new Vector3(Pos.x, Pos.y, -60f);
            }
            // Same truncation as the diamond counters: 250.75 becomes "250.75" and then "250".
            string diamondText = WholeControl.Instance.ppdata.CurrentDiamond.ToString("F", CultureInfo.InvariantCulture);
            DiamondValue.text = diamondText.Substring(0, diamondText.IndexOf('.'));
            // A consume of -1 is treated as the top level. The upgrade button is disabled, the
            // cost label is left empty and the max-level sprite replaces the upgrade one.
            if(info.consume == -1)
            {
                upgradeButton.isEnabled = false;
                shipUpConsume.text = string.Empty;
                upgradeLabel.gameObject.SetActive(false);
                upgrademaxlv.gameObject.SetActive(true);
                diamondSprite.gameObject.SetActive(false);
               
            }
            else
            {
                upgradeButton.isEnabled = true;
                shipUpConsume.text = info.consume.ToString();
                upgradeLabel.gameObject.SetActive(true);
                upgrademaxlv.gameObject.SetActive(false);
                diamondSprite.gameObject.SetActive(true);
            }
        }


    };

    [System.Serializable]
    public class ButtomInfoData
    {
        /// <summary>
        /// One entry per ship, indexed by ship id; it needs at least as many entries as
        /// ppdata.CurrentShips.
        /// </summary>
        public List<ButtomShipInfoData> shipData = new List<ButtomShipInfoData>();

        /// <summary>
        /// Unlocked ships, those with level &gt; -1, are refreshed; locked slots show their lock
        /// sprite again (after a clear of the saved data).
        /// </summary>
        public void Init()
        {
            for (int j = 0; j < WholeControl.Instance.ppdata.CurrentShips.Count; j++)
            {
                if (WholeControl.Instance.ppdata.CurrentShips[j] > -1)
                {
                    UpdateShip(j);
                }
                else
                {
                    shipData[j].tkLockSprite.gameObject.SetActive(true);
                    shipData[j].tkSpriteShip.gameObject.SetActive(false);
                    shipData[j].consumeLabel.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Refreshes one unlocked slot from the ship's current-level PlayerInfo. It shows the
        /// ship's picture, puts rockValue on the slot label and keeps the PlayerInfo in pi.
        /// </summary>
        public void UpdateShip(int id)
        {
            int currLevel = WholeControl.Instance.ppdata.CurrentShips[id];
            PlayerInfo info = WholeControl.Instance.playerData.allPlayerInfo[id.ToString()][currLevel];

            shipData[id].tkLockSprite.gameObject.SetActive(false);
            shipData[id].tkSpriteShip.gameObject.SetActive(true);
            shipData[id].tkSpriteShip.SetSprite(info.pictureName);
            shipData[id].tkSpriteShip.Build();
            shipData[id].consumeLabel.gameObject.SetActive(true);
            shipData[id].consumeLabel.text = info.rockValue.ToString();
            shipData[id].pi = info;
        }
    };

    [SerializeField]
    public CenterInfoData ciData;
    [SerializeField]
    public ButtomInfoData biData;

    public Transform showSpriteShipPos;
    public Transform particlePos;
    public AchieveUIScript aus;


    public GameObject achieveSign;
    public UILabel achieveSingNum;


    //新手引导步骤
    public List<GameObject> showSteps = new List<GameObject>();
    public int stepNum = -1;
    public bool isClick;
    /// <summary>
    /// Seconds spent in the current timed tutorial step; cleared by ResetStep.
    /// </summary>
    private float waitTime;
    public float moveSpeed = 5f;


    void Awake()
    {
        isClick = false;
    }

    /// <summary>
    /// Resets the selection to ship 0 and shows it without moving its sprite, so ship 0 must be
    /// unlocked. Also restarts the tutorial step counter at 0.
    /// </summary>
    public void Init()
    {
        currShipId = 0;
        biData.Init();

        ciData.Init(currShipId, biData.shipData[0].tkSpriteShip.transform.position, false);
        CheckAchieve();
        stepNum = 0;
        isClick = false;
        // showSteps[6] stays up in tutorial stages below 5; the first step of stage 5 hides it.
        if (WholeControl.Instance.ppdata.newerLead < 5)
        {
            showSteps[6].SetActive(true);
        }
        else
        {
            showSteps[6].SetActive(false);
        }
    }

    /// <summary>
    /// The badge shows the number returned by CheckNoneCount and is hidden at 0.
    /// </summary>
    public void CheckAchieve()
    {
        int claimableCount = aus.CheckNoneCount();
        if (claimableCount > 0)
        {
            achieveSign.SetActive(true);
            achieveSingNum.text = claimableCount.ToString();
        }
        else
        {
            achieveSign.SetActive(false);
        }
    }


    void Update()
    {
        // Runs while the sprite's local position differs from (0, 0, -60), moving its world
        // position towards showSpriteShipPos.
        if( ciData.currSpriteShip.transform.localPosition != new Vector3(0, 0, -60f))
        {
            moveSpeed = Vector3.Distance(ciData.currSpriteShip.transform.position, showSpriteShipPos.position) / 0.2f;
            if (moveSpeed < 0.1f) moveSpeed = 0.1f;
            // moveSpeed is distance/0.2, so t reduces to deltaTime/0.2, and each frame at 60 fps
            // covers about 8.3% of the remaining gap. Below a distance of 0.02 the 0.1 floor makes
            // t larger: at 0.001 with deltaTime 0.0167, t is 1.67, Lerp clamps it to 1 and the
            // sprite lands on the target.
            float time = moveSpeed/Vector3.Distance(ciData.currSpriteShip.transform.position, showSpriteShipPos.position) * Time.deltaTime;
            ciData.currSpriteShip.transform.position = Vector3.Lerp(ciData.currSpriteShip.transform.position,showSpriteShipPos.position, time);
        }
        NewerLead();
    }

    /// <summary>
    /// Tutorial state machine, with ppdata.newerLead as the saved stage and stepNum as the step
    /// within it. Stage 5 has two steps, and stages 7, 9, 11 and 13 have one overlay each;
    /// finishing any of them adds 1 to newerLead. Stage 1 runs steps 0 to 11. Each step shows its
    /// overlay until isClick is set, then hides it and calls ResetStep.
    /// </summary>
    private void NewerLead()
    {
        UIEventListener listener = null;
        if( WholeControl.Instance.ppdata.newerLead == 5 )
        {
            switch( stepNum )
            {
                    case 0:
                    // onClick is assigned rather than added, so repeating this every frame keeps
                    // one handler. In stage 5 only this overlay's click advances, because
                    // ChangeSelectShip does not set isClick in that stage.
                    listener = UIEventListener.Get(showSteps[5].gameObject);
                    listener.onClick = OnClickArea;
                    showSteps[6].SetActive(false);
                    showSteps[5].SetActive(true);
                    print("something has been click");
                    if (isClick)
                    {
                        showSteps[5].SetActive(false);
                        ResetStep();
                    }
                    break;
                case 1:
                    // The pointer object slss is moved under the step's overlay, scaled by 4 and
                    // re-initialised at the position of the overlay's child "0". This happens only
                    // when it points at a different object, so it runs once per step rather than
                    // every frame.
                    if (WholeControl.Instance.ums.slss.currGobj != showSteps[13])
                    {
                        WholeControl.Instance.ums.slss.gameObject.transform.parent = showSteps[13].transform;
                        WholeControl.Instance.ums.slss.gameObject.transform.localScale = new Vector3(4, 4, 1);
                        WholeControl.Instance.ums.slss.gameObject.gameObject.SetActive(true);
                        WholeControl.Instance.ums.slss.Init(showSteps[13].transform.FindChild("0").transform.localPosition, 0.3f, showSteps[13]);
                    }
                    showSteps[13].SetActive(true);
                    if (isClick)
                    {
                        showSteps[13].SetActive(false);
                        ResetStep();
                        // stepNum is now 2 and newerLead 6, so none of the branches above match on
                        // the next frame.
                        WholeControl.Instance.ppdata.newerLead += 1;
                    }
                    break;
            }
        }
        else if(WholeControl.Instance.ppdata.newerLead == 7)
        {
            // Closing this overlay moves newerLead to 8, which no branch in this method matches.
            showSteps[7].SetActive(true);
            if (isClick)
            {
                showSteps[7].SetActive(false);
                ResetStep();
                WholeControl.Instance.ppdata.newerLead += 1;
            }
        }
        else if(WholeControl.Instance.ppdata.newerLead == 9)
        {
            showSteps[8].SetActive(true);
            if (isClick)
            {
                showSteps[8].SetActive(false);
                ResetStep();
                WholeControl.Instance.ppdata.newerLead += 1;
            }
        }
        else if(WholeControl.Instance.ppdata.newerLead == 11)
        {
            showSteps[9].SetActive(true);
            if (isClick)
            {
                showSteps[9].SetActive(false);
                ResetStep();
                WholeControl.Instance.ppdata.newerLead += 1;
            }
        }
        else if(WholeControl.Instance.ppdata.newerLead == 13)
        {
            showSteps[10].SetActive(true);
            if (isClick)
            {
                showSteps[10].SetActive(false);
                ResetStep();
                WholeControl.Instance.ppdata.newerLead += 1;
            }
        }

        // Everything below applies to stage 1 only.
        if( WholeControl.Instance.ppdata.newerLead != 1)
        {
            return;
        }
        switch( stepNum )
        {
            case 0:
			// waitTime counts up while showSteps[14] is shown, and after 3 s step 0's overlay and
			// pointer take its place. A click made during the wait stays set and advances the step
			// once the 3 s have passed.
			waitTime += Time.deltaTime;
                showSteps[14].gameObject.SetActive(true);
            if (waitTime > 3)
            {
                showSteps[14].gameObject.SetActive(false);
                if (WholeControl.Instance.ums.slss.currGobj != showSteps[stepNum])
                {
                    WholeControl.Instance.ums.slss.gameObject.transform.parent = showSteps[stepNum].transform;
                    WholeControl.Instance.ums.slss.gameObject.transform.localScale = new Vector3(4, 4, 1);
                    WholeControl.Instance.ums.slss.Init(showSteps[stepNum].transform.FindChild("0").transform.localPosition, 0.3f , showSteps[stepNum]);
				}
				showSteps[stepNum].SetActive(true);
				if(isClick)
				{
					showSteps[stepNum].SetActive(false);
					ResetStep();
				}
			}
            break;
        case 1:
				// Steps 1, 7 and 9 listen for a click on their own overlay. The other click steps
				// rely on isClick being set by ChangeSelectShip, LevelUp or any code writing the
				// public field.
				listener = UIEventListener.Get(showSteps[stepNum].gameObject);
				listener.onClick = OnClickArea;
				showSteps[stepNum].SetActive(true);
				if(isClick)
				{
					showSteps[stepNum].SetActive(false);
					ResetStep();
				}
			break;

        case 2:
                if (WholeControl.Instance.ums.slss.currGobj != showSteps[11])
                {
                    WholeControl.Instance.ums.slss.gameObject.transform.parent = showSteps[11].transform;
                    WholeControl.Instance.ums.slss.gameObject.transform.localScale = new Vector3(4, 4, 1);
                    WholeControl.Instance.ums.slss.Init(showSteps[11].transform.FindChild("0").transform.localPosition, 0.3f, showSteps[11]);
                }
                showSteps[11].SetActive(true);
                if (isClick)
                {
                    showSteps[11].SetActive(false);
                    ResetStep();
                }
                break;
        case 3:
                if (WholeControl.Instance.ums.slss.currGobj != showSteps[12])
                {
                    WholeControl.Instance.ums.slss.gameObject.transform.parent = showSteps[12].transform;
                    WholeControl.Instance.ums.slss.gameObject.transform.localScale = new Vector3(4, 4, 1);
                    WholeControl.Instance.ums.slss.Init(showSteps[12].transform.FindChild("0").transform.localPosition, 0.3f, showSteps[12]);
                }
                showSteps[12].SetActive(true);
                if (isClick)
                {
                    showSteps[12].SetActive(false);
                    ResetStep();
                }
			break;
		case 4:
                // Step 4 needs no click: showSteps[15] is shown for 2.5 s and then the sequence
                // moves on.
                showSteps[15].gameObject.SetActive(true);
                waitTime += Time.deltaTime;
			    if(waitTime > 2.5f)
			    {
                    showSteps[15].gameObject.SetActive(false);
                    ResetStep();
			    }
			break;
            case 5:
                if (WholeControl.Instance.ums.slss.currGobj != showSteps[16])
			    {
                    WholeControl.Instance.ums.slss.gameObject.transform.parent = showSteps[16].transform;
                    WholeControl.Instance.ums.slss.gameObject.transform.localScale = new Vector3(4, 4, 1);
                    WholeControl.Instance.ums.slss.Init(showSteps[16].transform.FindChild("0").transform.localPosition, 0.3f, showSteps[16]);
			    }
                showSteps[16].gameObject.SetActive(true);
                if (isClick)
                {
                    showSteps[16].gameObject.SetActive(false);
                    ResetStep();
                }
                break;
            case 6:
                if (WholeControl.Instance.ums.slss.currGobj != showSteps[17])
                {
                    WholeControl.Instance.ums.slss.gameObject.transform.parent = showSteps[17].transform;
                    WholeControl.Instance.ums.slss.gameObject.transform.localScale = new Vector3(4, 4, 1);
                    WholeControl.Instance.ums.slss.Init(showSteps[17].transform.FindChild("0").transform.localPosition, 0.3f, showSteps[17]);
                }
                showSteps[17].gameObject.SetActive(true);
                if (isClick)
                {
                    showSteps[17].gameObject.SetActive(false);
                    ResetStep();
                }
                break;
            case 7:
				listener = UIEventListener.Get(showSteps[2].gameObject);
				listener.onClick = OnClickArea;
                showSteps[2].SetActive(true);
				if(isClick)
				{
					showSteps[2].SetActive(false);
					ResetStep();
				}
             break;
            case 8:
                if (WholeControl.Instance.ums.slss.currGobj != showSteps[18])
                {
                    WholeControl.Instance.ums.slss.gameObject.transform.parent = showSteps[18].transform;
                    WholeControl.Instance.ums.slss.gameObject.transform.localScale = new Vector3(4, 4, 1);
                    WholeControl.Instance.ums.slss.Init(showSteps[18].transform.FindChild("0").transform.localPosition, 0.3f, showSteps[18]);
                }
                showSteps[18].gameObject.SetActive(true);

				if(isClick)
				{
					showSteps[18].gameObject.SetActive(false);
					ResetStep();
				}
                break;
            case 9:
				listener = UIEventListener.Get(showSteps[3].gameObject);
				listener.onClick = OnClickArea;
                showSteps[3].SetActive(true);
				if(isClick)
				{
					showSteps[3].SetActive(false);
					ResetStep();
				}
            break;
            case 10:
                if (WholeControl.Instance.ums.slss.currGobj != showSteps[19])
                {
                    WholeControl.Instance.ums.slss.gameObject.transform.parent = showSteps[19].transform;
                    WholeControl.Instance.ums.slss.gameObject.transform.localScale = new Vector3(4, 4, 1);
                    WholeControl.Instance.ums.slss.Init(showSteps[19].transform.FindChild("0").transform.localPosition, 0.3f, showSteps[19]);
                }
                showSteps[19].gameObject.SetActive(true);
                if (isClick)
                {
                    showSteps[19].gameObject.SetActive(false);
                    ResetStep();
                }
                break;
            case 11:
                if (WholeControl.Instance.ums.slss.currGobj != showSteps[4])
                {
                    WholeControl.Instance.ums.slss.gameObject.transform.parent = showSteps[4].transform;
                    WholeControl.Instance.ums.slss.gameObject.transform.localScale = new Vector3(4, 4, 1);
                    WholeControl.Instance.ums.slss.gameObject.gameObject.SetActive(true);
                    WholeControl.Instance.ums.slss.Init(showSteps[4].transform.FindChild("0").transform.localPosition, 0.3f, showSteps[4]);
                }
                showSteps[4].SetActive(true);
				if(isClick)
				{
					showSteps[4].SetActive(false);
					ResetStep();
					// Last step of stage 1: newerLead becomes 2, which ends this sequence, and the
					// completion is reported.
					WholeControl.Instance.ppdata.newerLead++;
                    TalkingDataSDK.Instance.UploadNewbie();
				}
            break;
        }
    }



    /// <summary>
    /// Registered on the listening overlays; the step itself advances in NewerLead on the next
    /// frame.
    /// </summary>
    private void OnClickArea(GameObject gobj)
    {
        isClick = true;
    }

	/// <summary>
	/// Clearing waitTime and isClick makes the next step start its own timer and wait for a fresh
	/// click.
	/// </summary>
	private void ResetStep()
	{
		stepNum ++;
		waitTime = 0;
		isClick = false;
	}

    /// <summary>
    /// The button's GameObject name must be the numeric ship id; any other name, or a locked ship
    /// (Init throws), is only logged and the selection stays. A click here counts as a tutorial
    /// click in every stage except 5.
    /// </summary>
    private void ChangeSelectShip(GameObject shipObj)
    {
		if(WholeControl.Instance.ppdata.newerLead != 5)
		{
			isClick = true;
		}
        try
        {
            // Clicking the ship already shown does nothing, so its sprite does not jump to the
            // button.
            if (currShipId != int.Parse(shipObj.name))
            {
                ciData.Init(int.Parse(shipObj.name), shipObj.transform.position, true);
                currShipId = int.Parse(shipObj.name);
            }
        }catch (System.Exception ex)
        {
            Debug.LogWarning("ShipID Error: Please change the button name to ship id"+ex.Message);
        }
        
    }

    /// <summary>
    /// Buys the next level of the selected ship. The click counts for the tutorial even when the
    /// purchase fails for cost or level.
    /// </summary>
    private void LevelUp()
    {
        isClick = true;
        int nextLevel = WholeControl.Instance.ppdata.CurrentShips[currShipId];
        nextLevel ++;
        // nextLevel must still index the ship's PlayerInfo list: with 5 levels (0 to 4), a ship at
        // level 3 may move to 4 and one at level 4 may not.
        if (nextLevel < WholeControl.Instance.playerData.allPlayerInfo[currShipId.ToString()].Count)
        {
            // The cost is read back from the label that CenterInfoData.Init filled with the
            // current level's consume, so the panel must be showing currShipId. Example: 450
            // diamonds against a cost of 300 passes, and AddDiamond(-300) leaves 150.
            float cost = float.Parse(ciData.shipUpConsume.text);
            if (WholeControl.Instance.ppdata.CurrentDiamond >= cost)
            {
                WholeControl.Instance.bub.AddDiamond(-1f * cost);
               
                // The level is saved before the panels refresh, since both Init and UpdateShip
                // read it from CurrentShips.
                WholeControl.Instance.ppdata.CurrentShips[currShipId] = nextLevel;
                WholeControl.Instance.ppdata.ShipSave();

                // Vector3.zero is ignored because isMove is false, so the sprite stays where it
                // is.
                ciData.Init(currShipId, Vector3.zero, false);
                biData.UpdateShip(currShipId);

                Object.Instantiate(Resources.Load("Prefabs/upgr"), particlePos.position ,Quaternion.identity);

                TalkingDataSDK.Instance.UploadShipLevel(currShipId, nextLevel);
                // The purchase record names the ship by the id of its level-0 entry.
                PlayerInfo pi = WholeControl.Instance.playerData.allPlayerInfo[currShipId.ToString()][0];
                TDGAItem.OnPurchase("Upgrade " +pi.id +" Ship", 1, cost);
            }
            else
            {
                // Not enough diamonds: nothing is spent or saved, and uamc shows its buy-diamond
                // prompt.
                WholeControl.Instance.uamc.ShowBuyDiamondConfim();
                Debug.LogWarning("Money Money You Know~?");
            }
        }
        else
        {
            Debug.LogWarning("This ship has been max level~!");
        }
        
    }

};
