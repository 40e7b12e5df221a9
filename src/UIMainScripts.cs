/*
 * Runs the battle screen's HUD: rock income and spending, the two HQ health bars, the ship-buy
 * buttons with their cooldowns, one-use property placement, and a sequence of guide overlays. Init
 * reads saved progress from WholeControl.Instance and subscribes FixdUpdate to
 * ShipControl.HandleUpdate, and Clear or OnDisable removes that subscription. On each game tick
 * FixdUpdate pays rock income and refreshes the ship buttons, while Unity's Update redraws the
 * health bars and advances the guide. The guide is a step machine driven by stepNum, waitTime and
 * isClick; the click and purchase handlers set isClick, and ResetStep clears it when it moves to
 * the next step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIMainScripts : MonoBehaviour
{
	public UILabel currRockLabel;

	public UILabel maxRockLabel;

	public UILabel diamondLabel;

	public BaseHQ redEnemyHQ;

	public UISprite redBloodSprite;

	public BaseHQ bluePlayerHQ;

	public UISprite blueBloodSprite;

	public GameObject WinObj;

	public GameObject FailObj;

	/// <summary>
	/// Spendable rock. Income and AddRock never raise it past maxRock, and InstantiateByName is the
	/// only code here that lowers it.
	/// </summary>
	private int currRock;

	private int maxRock;

	/// <summary>
	/// Kept as a float but shown without decimals; see Init.
	/// </summary>
	private float diamond;

	/// <summary>
	/// Rock added per income tick, which happens at most once per second of ShipControl.TotalTime.
	/// </summary>
	private int rockSpeed;

	/// <summary>
	/// Indexed by ship slot, which is the same index used by ppdata.CurrentShips and by the numeric
	/// ship button names that InstantiateByName parses.
	/// </summary>
	public List<ButtomShipInfoData> shipData = new List<ButtomShipInfoData>();

	/// <summary>
	/// ShipControl.TotalTime at the last income tick. RockValueUpdate compares against it to space
	/// ticks at least one second apart.
	/// </summary>
	private float lastIncomeTime;

	/// <summary>
	/// Guide step. It stays at -1 until the first game tick, when FixdUpdate sets it to 0, and
	/// ResetStep adds one for each later step.
	/// </summary>
	public int stepNum = -1;

	public GameObject restartGame;

	/// <summary>
	/// Set by OnActivate when a property checkbox is checked. The next short tap handled in OnPress
	/// then places that property.
	/// </summary>
	public bool isSelectProperty;

	private GameObject selectProperty;

	/// <summary>
	/// One label per property id. InstantiatePropertyByName parses the label text back as the
	/// usable count, so each label must hold an integer.
	/// </summary>
	public List<UILabel> propCounts = new List<UILabel>();

	/// <summary>
	/// Screen position at press time. OnPress uses it both for tap detection and as the placement
	/// point.
	/// </summary>
	private Vector3 firstTouchPos;

	public GameObject rockAndDiamond;

	public CreateControl createControl;

	/// <summary>
	/// Guide overlays. Their indices do not follow stepNum: case 2 shows index 0, for example, and
	/// index 7 is used only by NewerLead2.
	/// </summary>
	public List<GameObject> showSteps = new List<GameObject>();

	public UILabel showLevelValue;

	public UISprite rockkuang;

	public ShelterScaleScript slss;

	public GameObject m_PropButtonArea;

	private bool isPlayerNew;

	public UIButton storeButton;

	/// <summary>
	/// Seconds spent in the current guide step. ResetStep resets it to zero.
	/// </summary>
	public float waitTime;

	/// <summary>
	/// Set by OnClickArea and by the purchase and property handlers. The guide steps read it to
	/// know when to advance.
	/// </summary>
	private bool isClick;

	/// <summary>
	/// Guide collider. While it is active, clicks on it reach OnClickArea; while it is off, only
	/// the game controls can set isClick.
	/// </summary>
	public GameObject stepCollider;

	public UILabel rockShow;

	public Animation rockAni;

	public List<AudioClip> allGameAudios = new List<AudioClip>();

	/// <summary>
	/// Set in OnEnable and cleared in OnDisable, so it is null whenever this component is disabled.
	/// </summary>
	public static UIMainScripts Instance;

	private void OnEnable()
	{
		UIMainScripts.Instance = this;
	}

	private void Start()
	{
		this.slss.gameObject.SetActive(false);
	}

	private void Update()
	{
		if (WholeControl.Instance != null && WholeControl.Instance.currLi != null)
		{
			// Fill is current blood over base blood, e.g. m_Blood 250 with baseBlood "1000" gives
			// 0.25. The enemy's base blood is stored as a string and is parsed again every frame.
			this.redBloodSprite.fillAmount = this.redEnemyHQ.m_Blood / float.Parse(WholeControl.Instance.currLi.baseBlood);
			// The player HQ's base blood comes from the saved rock-volume level, not from the
			// level data.
			this.blueBloodSprite.fillAmount = this.bluePlayerHQ.m_Blood / (float)WholeControl.Instance.gamebaseData.allRockVolumeInfo[WholeControl.Instance.ppdata.CurrentRockVolumeLevel].baseBlood;
		}
		// NewerLead runs only while isPlayerNew is set. NewerLead2 runs every frame and checks its
		// own conditions.
		if (this.isPlayerNew)
		{
			this.NewerLead();
		}
		this.NewerLead2();
	}

	private void BeginNew()
	{
		this.isPlayerNew = true;
	}

	private void StopNew()
	{
		this.isPlayerNew = false;
	}

	public void Init()
	{
		WholeControl.Instance.dragCamera.m_isMove = true;
		RockUpSpeedInfo rockUpSpeedInfo = WholeControl.Instance.gamebaseData.allRockUpInfo[WholeControl.Instance.ppdata.CurrentRockSpeedLevel];
		RockVolumeInfo rockVolumeInfo = WholeControl.Instance.gamebaseData.allRockVolumeInfo[WholeControl.Instance.ppdata.CurrentRockVolumeLevel];
		// Starting rock is the volume level's currentVolume. It is not clamped to maxVolume here.
		this.currRock = rockVolumeInfo.currentVolume;
		this.maxRock = rockVolumeInfo.maxVolume;
		this.diamond = WholeControl.Instance.ppdata.CurrentDiamond;
		this.rockSpeed = rockUpSpeedInfo.speed;
		this.currRockLabel.text = this.currRock.ToString();
		this.maxRockLabel.text = this.maxRock.ToString();
		// "F" with the invariant culture gives two decimals and a '.' separator, so IndexOf finds
		// it. Cutting at the dot truncates the value, e.g. 12.5 becomes "12.50" and shows 12, but
		// 99.999 rounds to "100.00" and shows 100.
		string diamondText = this.diamond.ToString("F", System.Globalization.CultureInfo.InvariantCulture);
		this.diamondLabel.text = diamondText.Substring(0, diamondText.IndexOf('.'));
		// Income is timed from this moment, so the first rock arrives at least one second after
		// Init.
		this.lastIncomeTime = ShipControl.TotalTime;
		for (int i = 0; i < WholeControl.Instance.ppdata.CurrentShips.Count; i++)
		{
			// A saved value of -1 leaves the slot's button locked; any other value unlocks it at
			// that ship level.
			if (WholeControl.Instance.ppdata.CurrentShips[i] > -1)
			{
				this.UpdateShip(i);
			}
		}
		for (int i = 0; i < WholeControl.Instance.ppdata.PropertyCounts.Count; i++)
		{
			ProptyInfo proptyInfo = WholeControl.Instance.proptyData.allProptyInfo[i.ToString()][WholeControl.Instance.ppdata.CurrentPropertys[i]];
			// The shown count is capped at the property's holdCount, e.g. 7 owned with holdCount 3
			// shows 3. Placement then lowers the saved count and this label together.
			int shownCount = WholeControl.Instance.ppdata.PropertyCounts[i] >= proptyInfo.holdCount ? proptyInfo.holdCount : WholeControl.Instance.ppdata.PropertyCounts[i];
			this.propCounts[i].text = shownCount.ToString();
		}
		WholeControl.Instance.dragCamera.m_isMove = true;
		// Each call to Init adds one subscription, and Clear or OnDisable removes one.
		ShipControl.HandleUpdate += this.FixdUpdate;
		this.createControl.Starts();
		// Until the first game tick, the guide step is -1 and the guide collider stays active.
		this.stepNum = -1;
		this.stepCollider.SetActive(true);
		// The level id is zero-based, so id 0 is shown as 1.
		this.showLevelValue.text = Localization.instance.Get("guan") + (WholeControl.Instance.currGameLevelId + 1).ToString();
		// A newerLead of 0 starts the guide with a preset battle and the property buttons hidden.
		// Values above 5 also set isPlayerNew, but NewerLead does nothing unless newerLead is 0.
		// Values 1 to 5 keep the property buttons hidden.
		if (WholeControl.Instance.ppdata.newerLead == 0)
		{
			this.InitDefaultShipData();
			this.m_PropButtonArea.SetActive(false);
			this.isPlayerNew = true;
		}
		else if (WholeControl.Instance.ppdata.newerLead > 5)
		{
			this.m_PropButtonArea.SetActive(true);
			this.isPlayerNew = true;
		}
		else
		{
			this.m_PropButtonArea.SetActive(false);
		}
		// The store button appears from newerLead 2 onward.
		if (WholeControl.Instance.ppdata.newerLead > 1)
		{
			this.storeButton.gameObject.SetActive(true);
		}
		else
		{
			this.storeButton.gameObject.SetActive(false);
		}
	}

	public void Clear()
	{
		// Stops income and cooldown updates, which are driven only through this subscription.
		ShipControl.HandleUpdate -= this.FixdUpdate;
		this.createControl.Clear();
		this.lastIncomeTime = 0f;
		for (int i = 0; i < this.shipData.Count; i++)
		{
			this.shipData[i].Clear();
		}
		// Destroy is deferred until the end of the frame, so every child is still present and
		// counted while this index loop runs and none are skipped.
		for (int i = 0; i < this.rockAndDiamond.transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(this.rockAndDiamond.transform.GetChild(i).gameObject);
		}
	}

	private void InitDefaultShipData()
	{
		// Builds the first guide battle from fixed table keys and levels: three ranks of player
		// ships at y 24 to 30 facing six enemies at y 35 to 39. Each key and level must exist in
		// the loaded data.
		PlayerInfo playerInfo = WholeControl.Instance.playerData.allPlayerInfo["1"][9];
		this.CreatePlayerShip(new Vector3(-2f, 30f, -1f), playerInfo);
		this.CreatePlayerShip(new Vector3(0f, 30f, -1f), playerInfo);
		this.CreatePlayerShip(new Vector3(2f, 30f, -1f), playerInfo);
		PlayerInfo playerInfo2 = WholeControl.Instance.playerData.allPlayerInfo["2"][3];
		this.CreatePlayerShip(new Vector3(-2f, 25f, -1f), playerInfo2);
		this.CreatePlayerShip(new Vector3(0f, 27f, -1f), playerInfo2);
		this.CreatePlayerShip(new Vector3(2f, 25f, -1f), playerInfo2);
		playerInfo2 = WholeControl.Instance.playerData.allPlayerInfo["3"][3];
		this.CreatePlayerShip(new Vector3(-4f, 24f, -1f), playerInfo2);
		this.CreatePlayerShip(new Vector3(0f, 24f, -1f), playerInfo2);
		this.CreatePlayerShip(new Vector3(4f, 24f, -1f), playerInfo2);
		EnemyInfo enemyInfo = WholeControl.Instance.enemyData.allEnemyInfo["2"][2];
		this.CreateEnmeyShip(new Vector3(0f, 37f, -1f), enemyInfo);
		this.CreateEnmeyShip(new Vector3(3f, 37f, -1f), enemyInfo);
		this.CreateEnmeyShip(new Vector3(-3f, 37f, -1f), enemyInfo);
		enemyInfo = WholeControl.Instance.enemyData.allEnemyInfo["7"][1];
		this.CreateEnmeyShip(new Vector3(-1.5f, 35f, -1f), enemyInfo);
		this.CreateEnmeyShip(new Vector3(1.5f, 35f, -1f), enemyInfo);
		enemyInfo = WholeControl.Instance.enemyData.allEnemyInfo["9"][1];
		this.CreateEnmeyShip(new Vector3(0f, 39f, -1f), enemyInfo);
	}

	private void InitLastEnemyData()
	{
		// Spawns the same six-ship enemy formation as InitDefaultShipData, moved up to y 80 to 82.
		// Step 20 calls it once, and step 24 starts it by name with InvokeRepeating, so renaming
		// it would break that string call.
		EnemyInfo enemyInfo = WholeControl.Instance.enemyData.allEnemyInfo["2"][2];
		this.CreateEnmeyShip(new Vector3(0f, 81f, -1f), enemyInfo);
		this.CreateEnmeyShip(new Vector3(3f, 81f, -1f), enemyInfo);
		this.CreateEnmeyShip(new Vector3(-3f, 81f, -1f), enemyInfo);
		enemyInfo = WholeControl.Instance.enemyData.allEnemyInfo["7"][1];
		this.CreateEnmeyShip(new Vector3(-1.5f, 80f, -1f), enemyInfo);
		this.CreateEnmeyShip(new Vector3(1.5f, 80f, -1f), enemyInfo);
		enemyInfo = WholeControl.Instance.enemyData.allEnemyInfo["9"][1];
		this.CreateEnmeyShip(new Vector3(0f, 82f, -1f), enemyInfo);
	}

	private void CreatePlayerShip(Vector3 newPos, PlayerInfo pit)
	{
		GameObject aShip = WholeControl.Instance.shipPool.GetAShip();
		// The pooled ship always ends up at z -1, whatever z newPos carries.
		aShip.transform.position = new Vector3(newPos.x, newPos.y, -1f);
		aShip.GetComponent<ShipMove>().Init(pit);
	}

	private void CreateEnmeyShip(Vector3 newPos, EnemyInfo eit)
	{
		GameObject aShip = WholeControl.Instance.shipPool.GetAShip();
		aShip.transform.position = new Vector3(newPos.x, newPos.y, -1f);
		aShip.GetComponent<ShipMove>().Init(eit);
	}

	public void RestartGame()
	{
		// Fires the OnClick handler on the restart button object. SendMessage with the default
		// options logs an error if no component there handles it.
		this.restartGame.SendMessage("OnClick");
	}

	private void UpdateShip(int id)
	{
		int shipLevel = WholeControl.Instance.ppdata.CurrentShips[id];
		// Looks up the ship by slot id string and saved level, then sets up the slot button's
		// sprite, cost label and cooldown.
		PlayerInfo playerInfo = WholeControl.Instance.playerData.allPlayerInfo[id.ToString()][shipLevel];
		this.shipData[id].tkLockSprite.gameObject.SetActive(false);
		this.shipData[id].tkSpriteShip.gameObject.SetActive(true);
		this.shipData[id].tkSpriteShip.SetSprite(playerInfo.pictureName);
		this.shipData[id].tkSpriteShip.Build();
		this.shipData[id].consumeLabel.gameObject.SetActive(true);
		this.shipData[id].consumeLabel.text = playerInfo.rockValue.ToString();
		this.shipData[id].totalCDTime = (float)playerInfo.showCD;
		this.shipData[id].pi = playerInfo;
	}

	private void FixdUpdate(GameObject e)
	{
		// The GameObject argument is not used; the tick only drives income and cooldowns.
		this.RockValueUpdate();
		// The first game tick moves stepNum from -1 to 0, which both guide routines wait for
		// before they start.
		if (this.stepNum == -1)
		{
			this.stepCollider.SetActive(false);
			this.stepNum++;
		}
	}

	private void NewerLead2()
	{
		// Runs only on the second level (id 1), at step 0, when newerLead is 3. It shows overlay 7
		// with the camera locked for 5 s, then moves both newerLead and stepNum on so the
		// condition stops matching.
		if (WholeControl.Instance.ppdata.newerLead == 3 && this.stepNum == 0 && WholeControl.Instance.currGameLevelId == 1)
		{
			this.showSteps[7].SetActive(true);
			WholeControl.Instance.dragCamera.m_isMove = false;
			this.waitTime += Time.deltaTime;
			if (this.waitTime > 5f)
			{
				this.showSteps[7].SetActive(false);
				this.ResetStep();
				WholeControl.Instance.ppdata.newerLead++;
				WholeControl.Instance.dragCamera.m_isMove = true;
			}
		}
		else
		{
			// Hides overlay 7 on every frame when the condition above does not hold.
			this.showSteps[7].SetActive(false);
		}
	}

	private void NewerLead()
	{
		// The guide runs only on the first play, while newerLead is 0. Step 26 raises newerLead,
		// and from then on this returns at once.
		if (WholeControl.Instance.ppdata.newerLead != 0)
		{
			return;
		}
		UIEventListener listener = null;
		switch (this.stepNum)
		{
		case 0:
			this.stepCollider.SetActive(true);
			WholeControl.Instance.Pause();
			WholeControl.Instance.dragCamera.m_isMove = false;
			this.showSteps[8].SetActive(true);
			this.waitTime += Time.deltaTime;
			// Gets the click listener on the guide collider. Assigning the same handler every
			// frame has no extra effect.
			listener = UIEventListener.Get(this.stepCollider.gameObject);
			listener.onClick = this.OnClickArea;
			// Most overlay steps advance after 5 s or on a click on the guide collider, whichever
			// comes first.
			if (this.waitTime > 5f || this.isClick)
			{
				this.showSteps[8].SetActive(false);
				this.ResetStep();
				listener.onClick = null;
			}
			break;
		case 1:
			if (WholeControl.Instance.dragCamera.transform.position != new Vector3(0f, 32.5f, 0f))
			{
				// Lerp by 40 / distance × deltaTime moves the camera about 40 units per second,
				// e.g. 0.8 units when dt is 0.02. Once the distance is below 40 × dt the fraction
				// exceeds 1, Lerp clamps it and the camera lands exactly on the target, so the !=
				// check ends the move.
				float lerpFraction = 40f / Vector3.Distance(WholeControl.Instance.dragCamera.transform.position, new Vector3(0f, 32.5f, 0f)) * Time.deltaTime;
				WholeControl.Instance.dragCamera.transform.position = Vector3.Lerp(WholeControl.Instance.dragCamera.transform.position, new Vector3(0f, 32.5f, 0f), lerpFraction);
				WholeControl.Instance.dragCamera.PosMove();
			}
			else
			{
				this.stepCollider.SetActive(true);
				WholeControl.Instance.dragCamera.m_isMove = false;
				this.showSteps[9].SetActive(true);
				this.waitTime += Time.deltaTime;
				listener = UIEventListener.Get(this.stepCollider.gameObject);
				listener.onClick = this.OnClickArea;
				if (this.waitTime > 5f || this.isClick)
				{
					this.showSteps[9].SetActive(false);
					this.ResetStep();
					listener.onClick = null;
				}
			}
			break;
		case 2:
			if (WholeControl.Instance.dragCamera.transform.position != new Vector3(0f, 10f, 0f))
			{
				float lerpFraction = 40f / Vector3.Distance(WholeControl.Instance.dragCamera.transform.position, new Vector3(0f, 10f, 0f)) * Time.deltaTime;
				WholeControl.Instance.dragCamera.transform.position = Vector3.Lerp(WholeControl.Instance.dragCamera.transform.position, new Vector3(0f, 10f, 0f), lerpFraction);
				WholeControl.Instance.dragCamera.PosMove();
			}
			else
			{
				this.stepCollider.SetActive(true);
				WholeControl.Instance.dragCamera.m_isMove = false;
				this.showSteps[0].SetActive(true);
				listener = UIEventListener.Get(this.stepCollider.gameObject);
				listener.onClick = this.OnClickArea;
				this.waitTime += Time.deltaTime;
				if (this.waitTime > 5f || this.isClick)
				{
					this.showSteps[0].SetActive(false);
					this.ResetStep();
					listener.onClick = null;
				}
			}
			break;
		case 3:
			if (WholeControl.Instance.dragCamera.transform.position != new Vector3(0f, 70f, 0f))
			{
				float lerpFraction = 40f / Vector3.Distance(WholeControl.Instance.dragCamera.transform.position, new Vector3(0f, 70f, 0f)) * Time.deltaTime;
				WholeControl.Instance.dragCamera.transform.position = Vector3.Lerp(WholeControl.Instance.dragCamera.transform.position, new Vector3(0f, 70f, 0f), lerpFraction);
				WholeControl.Instance.dragCamera.PosMove();
			}
			else
			{
				listener = UIEventListener.Get(this.stepCollider.gameObject);
				listener.onClick = this.OnClickArea;
				this.showSteps[1].SetActive(true);
				this.waitTime += Time.deltaTime;
				if (this.waitTime > 5f || this.isClick)
				{
					this.showSteps[1].SetActive(false);
					this.ResetStep();
					listener.onClick = null;
				}
			}
			break;
		case 4:
			if (WholeControl.Instance.dragCamera.transform.position != new Vector3(0f, 10f, 0f))
			{
				float lerpFraction = 40f / Vector3.Distance(WholeControl.Instance.dragCamera.transform.position, new Vector3(0f, 10f, 0f)) * Time.deltaTime;
				WholeControl.Instance.dragCamera.transform.position = Vector3.Lerp(WholeControl.Instance.dragCamera.transform.position, new Vector3(0f, 10f, 0f), lerpFraction);
				WholeControl.Instance.dragCamera.PosMove();
			}
			else
			{
				this.showSteps[2].SetActive(true);
				// When slss.currGobj is not this overlay, slss is parented under it at scale 4 and
				// started at the position of the overlay's child named "0".
				if (this.slss.currGobj != this.showSteps[2])
				{
					this.slss.gameObject.transform.parent = this.showSteps[2].transform;
					this.slss.gameObject.transform.localScale = new Vector3(4f, 4f, 1f);
					this.slss.gameObject.gameObject.SetActive(true);
					this.slss.Init(this.showSteps[2].transform.FindChild("0").transform.localPosition, 0.3f, this.showSteps[2]);
				}
				// With the guide collider off, isClick can only come from InstantiateByName,
				// OnActivate or InstantiatePropertyByName. The step therefore waits, paused and
				// with no timeout, until the player uses a real control.
				this.stepCollider.SetActive(false);
				WholeControl.Instance.Pause();
				if (this.isClick)
				{
					this.slss.gameObject.SetActive(false);
					this.showSteps[2].SetActive(false);
					this.ResetStep();
					WholeControl.Instance.Play();
					this.stepCollider.SetActive(true);
				}
			}
			break;
		case 5:
			this.waitTime += Time.deltaTime;
			// Lets play run for 5 s, then pauses and waits for a real control as in step 4.
			if (this.waitTime > 5f)
			{
				WholeControl.Instance.Pause();
				this.showSteps[3].SetActive(true);
				this.stepCollider.SetActive(false);
				if (this.isClick)
				{
					this.showSteps[3].SetActive(false);
					this.ResetStep();
					this.stepCollider.SetActive(true);
					WholeControl.Instance.Play();
				}
			}
			break;
		case 6:
			this.waitTime += Time.deltaTime;
			// Shows overlay 4 from 1 s to 5 s. It takes no input and moves on by time alone.
			if (this.waitTime > 1f)
			{
				this.showSteps[4].SetActive(true);
				if (this.waitTime > 5f)
				{
					this.showSteps[4].SetActive(false);
					this.ResetStep();
				}
			}
			break;
		case 7:
			this.showSteps[5].SetActive(true);
			this.stepCollider.SetActive(false);
			WholeControl.Instance.Pause();
			if (this.isClick)
			{
				this.showSteps[5].SetActive(false);
				this.ResetStep();
				this.stepCollider.SetActive(true);
				WholeControl.Instance.Play();
			}
			break;
		case 8:
			this.waitTime += Time.deltaTime;
			if (this.waitTime > 2f)
			{
				WholeControl.Instance.dragCamera.m_isMove = true;
				this.showSteps[6].SetActive(true);
				// After 2 s, waitTime is added twice per frame, so 7 is reached about 4.5 s into
				// the step. Clicks set isClick, but this step does not check it.
				this.waitTime += Time.deltaTime;
				listener = UIEventListener.Get(this.stepCollider.gameObject);
				listener.onClick = this.OnClickArea;
				if (this.waitTime > 7f)
				{
					this.showSteps[6].SetActive(false);
					this.ResetStep();
					this.stepCollider.SetActive(false);
					listener.onClick = null;
				}
			}
			break;
		case 9:
			this.waitTime += Time.deltaTime;
			// Play runs for 10 s, then the game pauses with the camera locked, and the step moves
			// on a second later.
			if (this.waitTime > 10f)
			{
				WholeControl.Instance.dragCamera.m_isMove = false;
				WholeControl.Instance.Pause();
				if (this.waitTime > 11f)
				{
					this.ResetStep();
				}
			}
			break;
		case 10:
			if (WholeControl.Instance.dragCamera.transform.position != new Vector3(0f, 32f, 0f))
			{
				// This move uses 20 instead of 40, so the camera travels at about 20 units per
				// second.
				float lerpFraction = 20f / Vector3.Distance(WholeControl.Instance.dragCamera.transform.position, new Vector3(0f, 32f, 0f)) * Time.deltaTime;
				WholeControl.Instance.dragCamera.transform.position = Vector3.Lerp(WholeControl.Instance.dragCamera.transform.position, new Vector3(0f, 32f, 0f), lerpFraction);
				WholeControl.Instance.dragCamera.PosMove();
			}
			else
			{
				this.stepCollider.SetActive(true);
				this.showSteps[10].SetActive(true);
				this.waitTime += Time.deltaTime;
				listener = UIEventListener.Get(this.stepCollider.gameObject);
				listener.onClick = this.OnClickArea;
				if (this.waitTime > 5f || this.isClick)
				{
					// The property buttons first appear here, while newerLead is 0.
					this.m_PropButtonArea.gameObject.SetActive(true);
					this.showSteps[10].SetActive(false);
					this.ResetStep();
					listener.onClick = null;
				}
			}
			break;
		case 11:
			this.waitTime += Time.deltaTime;
			if (this.waitTime > 1f)
			{
				listener = UIEventListener.Get(this.stepCollider.gameObject);
				listener.onClick = this.OnClickArea;
				this.showSteps[11].SetActive(true);
				if (this.waitTime > 6f || this.isClick)
				{
					this.showSteps[11].SetActive(false);
					this.ResetStep();
					listener.onClick = null;
				}
			}
			break;
		case 12:
			// Steps 12 and 13 work as a pair. Step 12 pauses with the guide collider off and waits
			// for the first real action, such as checking a property.
			if (this.slss.currGobj != this.showSteps[12])
			{
				this.slss.gameObject.transform.parent = this.showSteps[12].transform;
				this.slss.gameObject.transform.localScale = new Vector3(4f, 4f, 1f);
				this.slss.gameObject.gameObject.SetActive(true);
				this.slss.Init(this.showSteps[12].transform.FindChild("0").transform.localPosition, 0.2f, this.showSteps[12]);
			}
			this.stepCollider.SetActive(false);
			this.showSteps[12].SetActive(true);
			WholeControl.Instance.Pause();
			this.stepCollider.SetActive(false);
			if (this.isClick)
			{
				this.showSteps[12].SetActive(false);
				this.ResetStep();
			}
			break;
		case 13:
			// Keeps the game paused, with the collider still off from step 12, until a second
			// action such as the placement tap. Then it resumes play.
			if (this.slss.currGobj != this.showSteps[13])
			{
				this.slss.gameObject.transform.parent = this.showSteps[13].transform;
				this.slss.gameObject.transform.localScale = new Vector3(4f, 4f, 1f);
				this.slss.gameObject.gameObject.SetActive(true);
				this.slss.Init(this.showSteps[13].transform.FindChild("0").transform.localPosition, 0.3f, this.showSteps[13]);
			}
			this.showSteps[13].SetActive(true);
			if (this.isClick)
			{
				this.showSteps[13].SetActive(false);
				this.ResetStep();
				WholeControl.Instance.Play();
			}
			break;
		case 14:
			this.stepCollider.SetActive(true);
			// With the guide collider active, play runs for 5.5 s before pausing. The overlay then
			// stays until 10 s or a click.
			this.waitTime += Time.deltaTime;
			if (this.waitTime > 5.5f)
			{
				WholeControl.Instance.Pause();
				listener = UIEventListener.Get(this.stepCollider.gameObject);
				listener.onClick = this.OnClickArea;
				this.showSteps[14].SetActive(true);
				if (this.waitTime > 10f || this.isClick)
				{
					this.showSteps[14].SetActive(false);
					this.ResetStep();
					listener.onClick = null;
				}
			}
			break;
		case 15:
			if (this.slss.currGobj != this.showSteps[15])
			{
				this.slss.gameObject.transform.parent = this.showSteps[15].transform;
				this.slss.gameObject.transform.localScale = new Vector3(4f, 4f, 1f);
				this.slss.gameObject.gameObject.SetActive(true);
				this.slss.Init(this.showSteps[15].transform.FindChild("0").transform.localPosition, 0.2f, this.showSteps[15]);
			}
			this.stepCollider.SetActive(false);
			this.showSteps[15].SetActive(true);
			WholeControl.Instance.Pause();
			this.stepCollider.SetActive(false);
			if (this.isClick)
			{
				this.showSteps[15].SetActive(false);
				this.ResetStep();
			}
			break;
		case 16:
			if (this.slss.currGobj != this.showSteps[16])
			{
				this.slss.gameObject.transform.parent = this.showSteps[16].transform;
				this.slss.gameObject.transform.localScale = new Vector3(4f, 4f, 1f);
				this.slss.gameObject.gameObject.SetActive(true);
				this.slss.Init(this.showSteps[16].transform.FindChild("0").transform.localPosition, 0.3f, this.showSteps[16]);
			}
			this.showSteps[16].SetActive(true);
			if (this.isClick)
			{
				this.showSteps[16].SetActive(false);
				this.ResetStep();
				WholeControl.Instance.Play();
			}
			break;
		case 17:
			this.stepCollider.SetActive(true);
			this.waitTime += Time.deltaTime;
			if (this.waitTime > 5.5f)
			{
				listener = UIEventListener.Get(this.stepCollider.gameObject);
				listener.onClick = this.OnClickArea;
				WholeControl.Instance.Pause();
				this.showSteps[17].SetActive(true);
				if (this.waitTime > 10f || this.isClick)
				{
					this.showSteps[17].SetActive(false);
					this.ResetStep();
					listener.onClick = null;
				}
			}
			break;
		case 18:
			this.stepCollider.SetActive(false);
			WholeControl.Instance.Pause();
			if (this.slss.currGobj != this.showSteps[18])
			{
				this.slss.gameObject.transform.parent = this.showSteps[18].transform;
				this.slss.gameObject.transform.localScale = new Vector3(4f, 4f, 1f);
				this.slss.gameObject.gameObject.SetActive(true);
				this.slss.Init(this.showSteps[18].transform.FindChild("0").transform.localPosition, 0.2f, this.showSteps[18]);
			}
			this.showSteps[18].SetActive(true);
			if (this.isClick)
			{
				this.showSteps[18].SetActive(false);
				this.ResetStep();
			}
			break;
		case 19:
			if (this.slss.currGobj != this.showSteps[19])
			{
				this.slss.gameObject.transform.parent = this.showSteps[19].transform;
				this.slss.gameObject.transform.localScale = new Vector3(4f, 4f, 1f);
				this.slss.gameObject.gameObject.SetActive(true);
				this.slss.Init(this.showSteps[19].transform.FindChild("0").transform.localPosition, 0.3f, this.showSteps[19]);
			}
			this.showSteps[19].SetActive(true);
			if (this.isClick)
			{
				this.showSteps[19].SetActive(false);
				this.ResetStep();
				WholeControl.Instance.Play();
			}
			break;
		case 20:
			this.waitTime += Time.deltaTime;
			// After 3 s, the last enemy formation is spawned once.
			if (this.waitTime > 3f)
			{
				this.InitLastEnemyData();
				this.ResetStep();
			}
			break;
		case 21:
			if (WholeControl.Instance.dragCamera.transform.position != new Vector3(0f, 70f, 0f))
			{
				float lerpFraction = 40f / Vector3.Distance(WholeControl.Instance.dragCamera.transform.position, new Vector3(0f, 70f, 0f)) * Time.deltaTime;
				WholeControl.Instance.dragCamera.transform.position = Vector3.Lerp(WholeControl.Instance.dragCamera.transform.position, new Vector3(0f, 70f, 0f), lerpFraction);
				WholeControl.Instance.dragCamera.PosMove();
			}
			else
			{
				this.stepCollider.SetActive(true);
				this.waitTime += Time.deltaTime;
				// The pause and overlay wait 0.2 s after the camera arrives.
				if (this.waitTime > 0.2f)
				{
					WholeControl.Instance.Pause();
					listener = UIEventListener.Get(this.stepCollider.gameObject);
					listener.onClick = this.OnClickArea;
					this.showSteps[20].SetActive(true);
					if (this.waitTime > 5f || this.isClick)
					{
						this.showSteps[20].SetActive(false);
						this.ResetStep();
						listener.onClick = null;
					}
				}
			}
			break;
		case 22:
			WholeControl.Instance.Pause();
			this.stepCollider.gameObject.SetActive(false);
			if (this.slss.currGobj != this.showSteps[21])
			{
				this.slss.gameObject.transform.parent = this.showSteps[21].transform;
				this.slss.gameObject.transform.localScale = new Vector3(4f, 4f, 1f);
				this.slss.gameObject.gameObject.SetActive(true);
				this.slss.Init(this.showSteps[21].transform.FindChild("0").transform.localPosition, 0.2f, this.showSteps[21]);
			}
			this.showSteps[21].SetActive(true);
			if (this.isClick)
			{
				this.showSteps[21].SetActive(false);
				this.ResetStep();
			}
			break;
		case 23:
			if (this.slss.currGobj != this.showSteps[22])
			{
				this.slss.gameObject.transform.parent = this.showSteps[22].transform;
				this.slss.gameObject.transform.localScale = new Vector3(4f, 4f, 1f);
				this.slss.gameObject.gameObject.SetActive(true);
				this.slss.Init(this.showSteps[22].transform.FindChild("0").transform.localPosition, 0.3f, this.showSteps[22]);
			}
			this.showSteps[22].SetActive(true);
			if (this.isClick)
			{
				this.showSteps[22].SetActive(false);
				this.ResetStep();
				WholeControl.Instance.Play();
				// Ends this pair by restoring play, camera dragging and guide-collider-free input.
				WholeControl.Instance.dragCamera.m_isMove = true;
				this.stepCollider.SetActive(false);
			}
			break;
		case 24:
			this.waitTime += Time.deltaTime;
			// Play runs for 20 s, then the camera is locked and flown back to y 70.
			if (this.waitTime > 20f)
			{
				this.stepCollider.gameObject.SetActive(true);
				WholeControl.Instance.dragCamera.m_isMove = false;
				if (WholeControl.Instance.dragCamera.transform.position != new Vector3(0f, 70f, 0f))
				{
					float lerpFraction = 40f / Vector3.Distance(WholeControl.Instance.dragCamera.transform.position, new Vector3(0f, 70f, 0f)) * Time.deltaTime;
					WholeControl.Instance.dragCamera.transform.position = Vector3.Lerp(WholeControl.Instance.dragCamera.transform.position, new Vector3(0f, 70f, 0f), lerpFraction);
					WholeControl.Instance.dragCamera.PosMove();
				}
				else
				{
					// Repeats the wave every 2 s until step 25 cancels it.
					this.InvokeRepeating("InitLastEnemyData", 0.1f, 2f);
					this.ResetStep();
				}
			}
			break;
		case 25:
			this.showSteps[23].SetActive(true);
			this.waitTime += Time.deltaTime;
			if (this.waitTime > 5f)
			{
				this.CancelInvoke("InitLastEnemyData");
				this.showSteps[23].SetActive(false);
				// Activates GameSprite150 at alpha 0 so that step 26 can fade it in.
				WholeControl.Instance.uamc.GameSprite150.GetComponent<UISprite>().alpha = 0f;
				WholeControl.Instance.uamc.GameSprite150.gameObject.SetActive(true);
				this.ResetStep();
			}
			break;
		case 26:
			this.showSteps[24].SetActive(true);
			// Alpha rises by 0.5 per second, reaching 1 after about 2 s of this step's 3 s.
			WholeControl.Instance.uamc.GameSprite150.GetComponent<UISprite>().alpha += Time.deltaTime * 0.5f;
			this.waitTime += Time.deltaTime;
			if (this.waitTime > 3f)
			{
				this.showSteps[24].SetActive(false);
				this.ResetStep();
				// Leaves the guide for good (newerLead becomes 1), unlocks ship slot 1 at level 0,
				// and saves that change.
				WholeControl.Instance.ppdata.newerLead++;
				WholeControl.Instance.ppdata.CurrentShips[1] = 0;
				WholeControl.Instance.ppdata.ShipSave();
				WholeControl.Instance.dragCamera.m_isMove = true;
				WholeControl.Instance.bgsc.StartPropress2();
			}
			break;
		}
	}

	private void ResetStep()
	{
		this.stepNum++;
		this.waitTime = 0f;
		// Clears isClick so that a click from the finished step cannot also complete the next one.
		this.isClick = false;
	}

	private void OnClickArea(GameObject gobj)
	{
		this.isClick = true;
	}

	private void OnPressArea(GameObject gobj, bool ispress)
	{
		this.isClick = true;
	}

	private void RockValueUpdate()
	{
		// lastIncomeTime is set to the current time rather than advanced by exactly 1, so any time
		// beyond the second is dropped. The timer is also reset while rock is full, so no income
		// builds up to be paid later.
		if (ShipControl.TotalTime - this.lastIncomeTime >= 1f)
		{
			if (this.currRock < this.maxRock)
			{
				// The result is capped at max, e.g. currRock 48 + rockSpeed 3 with maxRock 50
				// gives 50.
				this.currRock = ((this.currRock + this.rockSpeed >= this.maxRock) ? this.maxRock : (this.currRock + this.rockSpeed));
				this.currRockLabel.text = this.currRock.ToString();
			}
			this.lastIncomeTime = ShipControl.TotalTime;
		}
		for (int i = 0; i < this.shipData.Count; i++)
		{
			// Each slot's cooldown runs while its currTime is non-negative. CheckRock then
			// receives the current rock so the slot can refresh against it.
			if (this.shipData[i].currTime >= 0f)
			{
				this.shipData[i].ChangeTime();
			}
			this.shipData[i].CheckRock(this.currRock);
		}
	}

	public void Win()
	{
		// Both results fire the OnClick handler on their prepared button objects.
		this.WinObj.SendMessage("OnClick", null);
	}

	public void Fail()
	{
		this.FailObj.SendMessage("OnClick");
	}

	public void AddRockValue(Vector3 pos, int value, int diamond)
	{
		this.AddRockAndDiamond(pos, value, diamond);
	}

	public void AddRock(int rockvalue)
	{
		// Cancels the pending ChangeState, so the popup stays for 1 s after the latest gain.
		if (base.IsInvoking())
		{
			base.CancelInvoke("ChangeState");
		}
		this.rockShow.gameObject.SetActive(true);
		this.rockkuang.gameObject.SetActive(true);
		// The text starts with an NGUI colour tag. The gain is shown even when rock is already
		// full and none is added.
		this.rockShow.text = "[50e4ff]+" + rockvalue;
		if (this.currRock < this.maxRock)
		{
			this.currRock = ((this.currRock + rockvalue >= this.maxRock) ? this.maxRock : (this.currRock + rockvalue));
			this.currRockLabel.text = this.currRock.ToString();
		}
		WholeControl.Instance.soundControl.PlaySound(28);
		this.rockAni.Play("buydaoju 1");
		// After 1 s, ChangeState hides the gain popup again.
		this.Invoke("ChangeState", 1f);
	}

	private void ChangeState()
	{
		this.rockShow.gameObject.SetActive(false);
		this.rockkuang.gameObject.SetActive(false);
	}

	private void AddRockAndDiamond(Vector3 pos, int value, int diamond)
	{
		// Spawns a rock and a diamond pickup 0.3 units to either side of pos, at z -40 and scale
		// 30. They are parented under rockAndDiamond, so Clear destroys them. Type 1 is passed for
		// rock and type 0 for diamond.
		GameObject rockPickup = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/Rock"), Vector3.zero, Quaternion.identity);
		rockPickup.transform.parent = this.rockAndDiamond.transform;
		rockPickup.transform.position = pos - new Vector3(0.3f, 0f, 0f);
		rockPickup.transform.position = new Vector3(rockPickup.transform.position.x, rockPickup.transform.position.y, -40f);
		rockPickup.transform.localScale = new Vector3(30f, 30f, 1f);
		rockPickup.GetComponent<RockAndDiamondMove>().Init(1, value);
		GameObject diamondPickup = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/Diamond"), Vector3.zero, Quaternion.identity);
		diamondPickup.transform.parent = this.rockAndDiamond.transform;
		diamondPickup.transform.position = pos + new Vector3(0.3f, 0f, 0f);
		diamondPickup.transform.localScale = new Vector3(30f, 30f, 1f);
		diamondPickup.transform.position = new Vector3(diamondPickup.transform.position.x, diamondPickup.transform.position.y, -40f);
		diamondPickup.GetComponent<RockAndDiamondMove>().Init(0, diamond);
	}

	private void InstantiateByName(GameObject shipButton)
	{
		// isClick is set before any checks, so pressing any ship button advances a waiting guide
		// step, even when the purchase fails.
		this.isClick = true;
		try
		{
			// The button's name is its slot index. A non-numeric name or an out-of-range slot
			// throws, and the exception is caught and logged below.
			int slot = int.Parse(shipButton.name);
			// A visible cooldown sprite means the slot is still cooling down, so no purchase is
			// made.
			if (!this.shipData[slot].showCDSprite.gameObject.activeSelf)
			{
				int shipLevel = WholeControl.Instance.ppdata.CurrentShips[slot];
				PlayerInfo playerInfo = WholeControl.Instance.playerData.allPlayerInfo[slot.ToString()][shipLevel];
				if (this.currRock >= playerInfo.rockValue)
				{
					this.shipData[slot].showCDSprite.gameObject.SetActive(true);
					// Cost is taken from the saved ship level, e.g. 120 rock with a ship costing
					// 50 leaves 70.
					this.currRock -= playerInfo.rockValue;
					this.currRockLabel.text = this.currRock.ToString();
					this.createControl.Add(playerInfo);
					this.shipData[slot].ChangeTime();
					TalkingDataSDK.Instance.UploadShip(slot);
				}
			}
		}
		catch (Exception ex)
		{
			Debug.Log(string.Empty + ex.Message);
		}
	}

	public void OnPress(bool isPress)
	{
		if (this.isSelectProperty)
		{
			if (isPress)
			{
				this.firstTouchPos = Input.mousePosition;
			}
			else if (Vector3.Distance(this.firstTouchPos, Input.mousePosition) < 40f)
			{
				// The world point is passed as a Vector2, so its z is dropped.
				this.InstantiatePropertyByName(this.selectProperty.name, WholeControl.Instance.dragCamera.camera.ScreenToWorldPoint(this.firstTouchPos));
				this.selectProperty.GetComponent<UICheckbox>().isChecked = false;
				this.isSelectProperty = false;
			}
		}
	}

	private void OnActivate(object[] objs)
	{
		// objs holds the checkbox object first and its checked state second.
		GameObject checkbox = (GameObject)objs[0];
		int propertyID = this.GetPropertyID(checkbox.name);
		// Selection changes only when the saved count is above zero; otherwise checking the box
		// does nothing here.
		if (WholeControl.Instance.ppdata.PropertyCounts[propertyID] > 0)
		{
			bool isChecked = (bool)objs[1];
			if (isChecked)
			{
				this.selectProperty = checkbox;
				this.isSelectProperty = true;
				this.isClick = true;
			}
			else
			{
				this.selectProperty = null;
				this.isSelectProperty = false;
			}
		}
	}

	private void InstantiatePropertyByName(string name, Vector2 pos)
	{
		this.isClick = true;
		int propertyID = this.GetPropertyID(name);
		// Availability comes from the label, which is capped at holdCount, rather than from the
		// saved count.
		int shownCount = int.Parse(this.propCounts[propertyID].text);
		if (shownCount > 0)
		{
			if (propertyID > -1)
			{
				GameObject property = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Property/" + name), Vector3.zero, Quaternion.identity);
				property.transform.parent = WholeControl.Instance.Other.transform;
				// The prefab is placed at y 0, and each component's Init then receives the tapped
				// point as its target. The black hole uses z -1 and the other three use z -3.
				property.transform.position = new Vector3(pos.x, 0f, -3f);
				switch (propertyID)
				{
				case 0:
					property.GetComponent<RockMove>().Init(WholeControl.Instance.proptyData.allProptyInfo[propertyID.ToString()][WholeControl.Instance.ppdata.CurrentPropertys[propertyID]], new Vector3(pos.x, pos.y, -3f));
					break;
				case 1:
					property.GetComponent<LasserMove>().Init(WholeControl.Instance.proptyData.allProptyInfo[propertyID.ToString()][WholeControl.Instance.ppdata.CurrentPropertys[propertyID]], new Vector3(pos.x, pos.y, -3f));
					break;
				case 2:
					property.GetComponent<BlackHoleMove>().Init(WholeControl.Instance.proptyData.allProptyInfo[propertyID.ToString()][WholeControl.Instance.ppdata.CurrentPropertys[propertyID]], new Vector3(pos.x, pos.y, -1f));
					break;
				case 3:
					property.GetComponent<DefenseMove>().Init(WholeControl.Instance.proptyData.allProptyInfo[propertyID.ToString()][WholeControl.Instance.ppdata.CurrentPropertys[propertyID]], new Vector3(pos.x, pos.y, -3f));
					break;
				}
				TalkingDataSDK.Instance.UploadProperty(propertyID);
				// Analytics use the level-0 entry's name, while Init uses the saved level's entry.
				ProptyInfo proptyInfo = WholeControl.Instance.proptyData.allProptyInfo[propertyID.ToString()][0];
				TDGAItem.OnUse(proptyInfo.name, 1);
				// Spends one item from the saved count, saves it, and lowers the shown label by
				// one.
				WholeControl.Instance.ppdata.PropertyCounts[propertyID]--;
				WholeControl.Instance.ppdata.PropertyCountSave();
				this.propCounts[propertyID].text = (shownCount - 1).ToString();
				WholeControl.Instance.grc.propCount++;
				WholeControl.Instance.soundControl.PlaySound("OtherAudio/createBomb");
			}
			else
			{
				Debug.LogWarning("Inistantiate Property Error: name is wrong~!");
			}
		}
	}

	private int GetPropertyID(string name)
	{
		// These indices match propCounts, PropertyCounts and the proptyData keys. An unknown name
		// returns -1.
		switch (name)
		{
		case "Rock":
			return 0;
		case "Lasser":
			return 1;
		case "BlackHole":
			return 2;
		case "Defense":
			return 3;
		default:
			return -1;
		}
	}

	private void OnActivate(bool isCheck)
	{
	}

	private void OnDisable()
	{
		// Removing a handler that was never added leaves the delegate unchanged, so this is also
		// safe to run after Clear has unsubscribed.
		ShipControl.HandleUpdate -= this.FixdUpdate;
		UIMainScripts.Instance = null;
	}
}
