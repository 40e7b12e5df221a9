/*
 * Central controller that holds the data tables, UI and battle references, and a static Instance
 * that is set while the component is enabled. Awake loads the XML data, builds the saved player
 * data through ReInit, copies the table references from GameData, parses the background map, then
 * adjusts saved progress. InitData sets up the menu panels. InitGame builds a battle, GameStart
 * launches the enemies, and Pause and Play toggle enemy control together with ShipControl.isPlay.
 * ReStart and Stop both go through ClearAll to reset pools, lists, counters and the camera. The
 * settings properties write through to ppdata, which is saved on application quit.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

using LitJson;


public class WholeControl : MonoBehaviour {	
	public PlayerPrefsData ppdata;
	
	public LevelData levelData;
	public TowerData towerData;
	public PlayerData playerData;
	public EnemyData enemyData;
	public WeaponModeData weaponmodeData;
	public WeaponData weaponData;
	public GameBaseData gamebaseData;
	public BossData bossData;
	public ProptyData proptyData;
	public AchieveData achieveData;
	public ShipPool shipPool;
	public BulletPool bulletPool;
	public BulletControl bc;
	
	/// <summary>
	/// Counts only the enemy objects that carry a ShipMove component, so it can be lower than
	/// eshipLists.Count.
	/// </summary>
	public int eshipCount;
	
	public List<GameObject> pshipLists = new List<GameObject>();
	public List<GameObject> eshipLists = new List<GameObject>();

    /// <summary>
    /// Per-battle tallies (enemies, players, bosses, props) that the win screen reads; ClearAll
    /// replaces it with a fresh record.
    /// </summary>
    public GameRecordClass grc = new GameRecordClass();

    public int waveCount;

	public bool isShowWall;
	
	public GameObject gameElement; 
	public GameObject EnemyHQ;
	public GameObject PlayerHQ;
	public GameObject Other;
	public GameObject gameBgParent;


    public static WholeControl Instance = null;

    void OnEnable()
    {
        Instance = this;
    }

    void OnDisable()
    {
        Instance = null;
    }

//==== common data define;
	public PropUpUIScripts puus;//pp
	public CenterScript cts;//pp
	public CenterUpScript cus;//pp
	public CenterDownScript cds;//pp
	public SelectPassPanelBehaviour sppbs;//pp
	public GameObject uatc;
	public BgStateControl bgsc;
	public UIMainScripts ums;//game && pp
	public StartPanelBehaviour spbs;//pp
	public BaseUIBehaviour bub;
	public SoundControl soundControl;
	/// <summary>
	/// Maps a level key (level id + 1, as a string) to a background prefab name; filled by
	/// InitBgData and read by InitBgPrefab.
	/// </summary>
	public Dictionary<string,string> allbgCollections = new Dictionary<string, string> ();
	public DragCamera dragCamera;

	public UIAnimationControl uamc;

	public EnemyControl emc;
	public TowerControl twc;

    public Camera mainCamera;
    public Camera uiCamera;

//================ data defines=====================	
    public int allShipCount
    {
        get
        {
            // Counts enemies that have ShipMove, plus every player ship in the list.
            return eshipCount + pshipLists.Count;
        }
    }

    public float musicValue
    {
        get{
            return ppdata.musicValue;
        }
        set{
            ppdata.musicValue = value;
        }
    }

    public float soundValue
    {
        get
        {
            return ppdata.soundValue;
        }
        // Unlike musicValue, this setter also pushes the value to NGUITools.soundVolume, so the
        // sound change takes effect at once.
        set
        {
            ppdata.soundValue = value;
            NGUITools.soundVolume = value;
        }
    }

    public int language
    {
        get
        {
            return ppdata.language;
        }
        // Besides storing the value, this re-applies the language to the UI through bub.
        set
        {
            ppdata.language = value;
            bub.ChangeLangeuage(value);
        }
    }

    /// <summary>
    /// EshipAdd and EshipRemove must be paired for the same object; both apply the same ShipMove
    /// check, which keeps eshipCount matching the ShipMove-bearing entries in eshipLists.
    /// </summary>
    public void EshipAdd(GameObject eship)
    {
        eshipLists.Add(eship);
        if(eship.GetComponent<ShipMove>())
            eshipCount++;
    }

    public void EshipRemove(GameObject eship)
    {
        if (eship.GetComponent<ShipMove>())
            eshipCount--;
        eshipLists.Remove(eship);
    }
	//==============
	void Awake ()
	{
		// Order matters here: ReInit creates ppdata, and the table references must be assigned
		// before CheckPPdata, which reads playerData and gamebaseData.
		XMLControl.Instance.LoadXMLNow();
		
		ReInit ();
		
		levelData = GameData.Instance.levelData;
		towerData = GameData.Instance.towerData;
		playerData = GameData.Instance.playerData;
		enemyData = GameData.Instance.enemyData;
		weaponmodeData = GameData.Instance.weaponmodeData;
		weaponData = GameData.Instance.weaponData;
		gamebaseData = GameData.Instance.gamebaseData;
		bossData = GameData.Instance.bossData;
		proptyData = GameData.Instance.proptyData;
		achieveData = GameData.Instance.achieveData;
		
		InitBgData ();
		
		CheckPPdata ();
		
		ChangeQuility ();

		AndroidAcitve ();
	}

	private void AndroidAcitve ()
	{
		// Only when isActive is true, and only the first time, an "Actived" flag is stored in
		// PlayerPrefs.
		if (isActive) {
			if (!PlayerPrefs.HasKey ("Actived")) {
				PlayerPrefs.SetString ("Actived", "ok");

			}
		}
	}

	private void ChangeQuility ()
	{
	}
	
    private void CheckPPdata() {

        // At guide stage 1, purchases are rolled back: ship slot 1 and the first rock speed and
        // volume upgrades are reset, and each one refunds its level-0 cost in diamonds. Afterwards
        // 5000 diamonds are taken off, but only when the balance is above 5000.
        if(ppdata.newerLead == 1){
            if(ppdata.CurrentShips[1]>0) {
                ppdata.CurrentShips[1] = 0;
                ppdata.CurrentDiamond += playerData.allPlayerInfo["1"][0].consume;
            }
            if (ppdata.CurrentRockSpeedLevel > 0) {
                ppdata.CurrentRockSpeedLevel = 0;
                ppdata.CurrentDiamond += gamebaseData.allRockUpInfo[0].consume;
            }
            if (ppdata.CurrentRockVolumeLevel > 0) {
                ppdata.CurrentRockVolumeLevel = 0;
                ppdata.CurrentDiamond += gamebaseData.allRockVolumeInfo[0].consume;
            }
            if (ppdata.CurrentDiamond > 5000) {
                ppdata.CurrentDiamond -= 5000;
            }
        }

        // Stage 0 means the guide has not started, so the saved data is fully reinitialized.
        if(ppdata.newerLead == 0){
            ppdata.ReInitialize();
        }
	}
	
    public void ReInit()
    {
        // The language call has to follow ppdata.Init, because the language property reads from
        // ppdata.
        ppdata = new PlayerPrefsData();
        ppdata.Init();
        bub.ChangeLangeuage(language);
        sppbs.Clear();
        currGameLevelId = 0;
    }
	
	public void InitData ()
	{
		uatc.gameObject.SetActive (true);
		puus.Init ();
		cts.Init ();
		cus.Init ();
		cds.Init ();
		sppbs.Init ();
		// The store panel keeps its own isInited flag, so repeated InitData calls initialize it
		// only once.
		if (!uamc.StorePanelAni.GetComponent<StoreUIScript> ().isInited) {
			uamc.StorePanelAni.GetComponent<StoreUIScript> ().Init ();
		}
	}
	public void ProgressByID (int id)
	{

		// Only id 0 is handled; any other id does nothing.
		switch (id)
		{
		case 0:
			bgsc.StartProgress0 ();
			break;
		}

	}
	

    //====battle defines
    public int currGameLevelId;
    public LevelInfo currLi;
	
	public void InitGame ()
	{
        // systemMemorySize is in megabytes; devices with 1000 MB or less start the pool in
        // low-quality mode (true).
        if (SystemInfo.systemMemorySize > 1000)
        {
            LowQulityPool.Instance.Init(false);
        }
        else
        {
            LowQulityPool.Instance.Init(true);
        }
		ums.gameObject.SetActive (true);
		uatc.gameObject.SetActive (false);
		
		// currGameLevelId indexes allLevelInfo directly and is also used as the background key;
		// for example, id 0 uses key "1".
		currLi = levelData.allLevelInfo [currGameLevelId];
		gameElement.SetActive (true);
        shipPool = new ShipPool();
        bulletPool = new BulletPool();
		bc = new BulletControl();
		twc.Control ();

		// The HQ objects receive Init through SendMessage, so the method is found by name on their
		// components.
		EnemyHQ.SendMessage ("Init");
		PlayerHQ.SendMessage ("Init");
		InitBgPrefab (currGameLevelId);


		ums.Init ();
	}
	
    public void GameStart()
    {
        emc.Starts();
        ShipControl.isPlay = true;
    }

	
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// The resource text holds entries of the form key-value separated by ';', with spaces and line
	/// breaks stripped first; for example, "1-bgA;2-bgB" gives {"1":"bgA","2":"bgB"}. Add throws if
	/// a key repeats.
	/// </summary>
	private void InitBgData ()
	{
		allbgCollections.Clear ();
		string originStr = XMLControl.Instance.LoadXMLFromResourcesByStr ("BackGroudRelation");
        originStr = originStr.Replace(" ",string.Empty);
        originStr = Regex.Replace(originStr, @"[\n\r]", string.Empty);
        originStr = originStr.TrimEnd("\r\n".ToCharArray());
        string[] entries = originStr.Split (new Char[]{ ';' });
        for (int j = 0; j < entries.Length; j++) {
            
            string[] pair = entries [j].Split (new Char[]{ '-' });
			
			allbgCollections.Add (pair [0], pair [1]);
		}
	}

	private void InitBgPrefab (int levelid)
	{
		// The prefab is looked up by the level id plus one; it is parented under gameBgParent and
		// reset to zero position and unit scale before the camera is given its bounds.
		GameObject Bgs = (GameObject)Instantiate (Resources.Load ("Prefabs/BackGroud/" + allbgCollections [(levelid + 1).ToString ()]), Vector3.zero, Quaternion.identity);
		Bgs.transform.parent = gameBgParent.transform;
		Bgs.transform.localPosition = Vector3.zero;
		Bgs.transform.localScale = Vector3.one;
		dragCamera.InitBg (Bgs);
	}

	private void OnSliderChangeMusic (float slider)
	{
		musicValue = slider;
	}

	private void OnSliderChangeSound (float slider)
	{
		soundValue = slider;
	}

    public void Pause()
    {
        // Both Pause and Play act only while the battle UI is active in the hierarchy, so calls
        // from menus are ignored.
        if (ums.gameObject.activeInHierarchy)
        {
            emc.Stop();
            ShipControl.isPlay = false;
        }
    }

    public void Play()
    {
        if (ums.gameObject.activeInHierarchy)
        {
            emc.Play();
            ShipControl.isPlay = true;
        }
    }

    /// <summary>
    /// This resets the battle in place: the background and currLi stay as they are, while pools,
    /// bullets, HQs and towers are rebuilt.
    /// </summary>
    public void ReStart()
    {
        emc.Stop();
        ShipControl.isPlay = false;
		
        ClearAll();
        ums.RestartGame();
		
        shipPool = new ShipPool();
        bulletPool = new BulletPool();
		
		bc = new BulletControl();

		EnemyHQ.SendMessage ("Init");
		PlayerHQ.SendMessage ("Init");
		twc.Control ();

	}

    public void Stop()
    {
        // Pause runs before ums is deactivated, since its guard checks that ums is active.
        Pause();
        ClearAll();
        gameElement.SetActive(false);
        ums.gameObject.SetActive(false);
    }

    public void ClearAll()
    {
        shipPool.Clear();
        bulletPool.Clear();
        emc.Clear();
		twc.Clear ();
        ums.Clear();
        grc = new GameRecordClass();
        eshipLists.Clear();
        eshipCount = 0;
        pshipLists.Clear();
        waveCount = 0;
        // Destroy is deferred until the end of the frame, so childCount and the child indexes stay
        // stable while this loop runs.
        for(int i=0; i<Other.transform.childCount; ++i)
        {
            GameObject.Destroy(Other.transform.GetChild(i).gameObject);
        }
        ShipControl.TotalTime = 0;
        // The camera is put back at (0, 10, 0) and then PosMove is called for the new position.
        dragCamera.gameObject.transform.position = new Vector3(0, 10, 0);
        dragCamera.PosMove();
        dragCamera.Clear();
        LowQulityPool.Instance.Clear();
        Resources.UnloadUnusedAssets();
    }

    public void InstantiateOther(string path, Vector3 pos)
    {
        GameObject go = (GameObject) Instantiate(Resources.Load(path), pos, Quaternion.identity);
        // If the container has been destroyed or was never assigned, a new "Other" object is
        // created to parent spawned effects.
        if(Other == null)
        {
            Other = new GameObject("Other");
        }
        go.transform.parent = Other.transform;
    }

    public float GetGameLength(float area)
    {
        // Scales linearly: 800 area units give 20, so an area of 1600 gives 40.
        return (area / 800f) * 20;
    }

    public bool isActive = false;
    
    public void ActiveGame()
    {
        if(CTCCBillingSDK.Instance!=null){
            CTCCBillingSDK.Instance.ActiveGame();
        }
    }

	public GameObject gameQuitWindow;
	
	public void ShowGameQuit(){
		Pause();
		gameQuitWindow.gameObject.SetActive(true);
	}

    public void GameQuit()
    {
        Application.Quit();
    }

    void OnApplicationQuit()
    {
        Debug.Log("OnApplication Quit is :");
        ppdata.SaveAll();
        
    }

    public string GetOrderID()
    {
        System.TimeSpan ts = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        int num = UnityEngine.Random.Range(0, 1000);
        // The ID is the device ID, then whole Unix seconds, then "00", then a random number from 0
        // to 999 padded to four digits; for example, 7 becomes "0007".
        return StatisticsID.deviceID + System.Convert.ToInt64(ts.TotalSeconds).ToString() + "00" + num.ToString("D4");
    }
}
