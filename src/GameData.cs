/*
 * A single shared GameData holds one container per kind of game record, each created empty when
 * GameData is built. List containers add to the end, build a default entry whose id is the current
 * count, and drop the last entry. The player, enemy and prop containers instead map a numeric
 * string key to a list of entries. Those keys only stay consistent while they run 0, 1, 2 with no
 * gaps, because adding uses the count as the new key and removing deletes the key for count minus
 * one. Removing from an empty list throws ArgumentOutOfRangeException.
 */
using System.Collections.Generic;
using newTransform;

[ System.Serializable ]
public class GameData
{
	/// <summary>
	/// Built on first read of Instance. The setter may replace it, and assigning null makes the
	/// next read create a fresh empty GameData.
	/// </summary>
	private static GameData instance;

	public LevelData levelData = new LevelData();
	public TowerData towerData = new TowerData();
	public PlayerData playerData = new PlayerData();
	public EnemyData enemyData = new EnemyData();
	public WeaponModeData weaponmodeData = new WeaponModeData();
	public WeaponData weaponData = new WeaponData();
	public GameBaseData gamebaseData = new GameBaseData();
	public BossData bossData = new BossData();
	public ProptyData proptyData = new ProptyData();

	public AchieveData achieveData = new AchieveData();

	public static GameData Instance
	{
		get { 
			if (instance == null) {
				instance = new GameData ();
			}
			return instance;
		}
		set{ instance = value; }
	}
}
[ System.Serializable ]
public class LevelData
{
	public List<LevelInfo> allLevelInfo = new List<LevelInfo>();
	public void Add(LevelInfo li)
	{
		allLevelInfo.Add (li);
	}
	public void AddEmptyData()
	{
		// Level ids start at 1, unlike the other containers' 0-based defaults: with two levels
		// present, the new one gets id 3 and name "3 Level".
		int id = allLevelInfo.Count+1;
		string name = id + " Level";
		List<Tower> allTowerData = new List<Tower> ();
		List<EnemyL> enemyDataLists = new List<EnemyL> ();
		int bossId = 1;
		int npcMaxCount = 6;
		// Two-element arrays; a new array is made per call, so levels never share them.
		int[] refCounti = new int[2]{1,2};
		int[] refTime = new int[2]{5,6};
		double firstReward = 100;
		double secondReward = 200;
		double failReward = 50;
		LevelInfo li = LevelInfo.Create (id, name, allTowerData, enemyDataLists, "1000",bossId,npcMaxCount,refCounti,refTime,firstReward,secondReward,failReward);
		Add (li);
	}
	public void AddEmptyTowerData(int selectid)
	{
		// selectid is a position in allLevelInfo, not a level id. The tower id is random from 0 to
		// 9 because Unity's integer Random.Range excludes its upper bound, and Vector3 here is
		// newTransform's.
		allLevelInfo [selectid].allTowerData.Add (new Tower(UnityEngine.Random.Range(0,10),new Vector3(1,2,3)));
	}
	public void RemoveTowerData(int selectid,int id)
	{
		// id is a position in that level's tower list, not a towerid.
		allLevelInfo [selectid].allTowerData.RemoveAt (id);
	}
	public void RemoveLast()
	{
		allLevelInfo.RemoveAt (allLevelInfo.Count-1);
	}

	public void AddEmptyEnemy(int selectid)
	{
		// Default entry with enemyId 1 and enemyLevel 1.
		allLevelInfo [selectid].enemyDataLists.Add (new EnemyL(1,1));
	}
	public void DeleteEmptyEnemy(int selectid,int enemylistid)
	{
		allLevelInfo [selectid].enemyDataLists.RemoveAt (enemylistid);
	}
}
[ System.Serializable ]
public class TowerData
{
	public List<TowerInfo> allTowerInfo = new List<TowerInfo>();
	public void Add(TowerInfo towerinfo)
	{
		allTowerInfo.Add (towerinfo);
	}

	public void AddEmptyData()
	{
		// Id and name suffix both take the count, so the first default is id 0 named "tower 0".
		TowerInfo ti = TowerInfo.Create (allTowerInfo.Count,"tower "+allTowerInfo.Count,100,15,1,1000,10,2,1,20,10);
		allTowerInfo.Add (ti);
	}
	public void RemoveLast()
	{
		allTowerInfo.RemoveAt (allTowerInfo.Count-1);
	}
}
[ System.Serializable ]
public class PlayerData
{
	public Dictionary<string,List<PlayerInfo>> allPlayerInfo = new Dictionary<string, List<PlayerInfo>>();
	public void Add(PlayerInfo pi)
	{
		// Precondition: ids arrive in order. When pi.id equals the count, a key for that count is
		// made and the lookup by pi.id finds it. For example, with keys "0" and "1", id 2 opens
		// "2", while id 5 would add "2" and then fail the lookup with KeyNotFoundException.
		if (pi.id < allPlayerInfo.Count) {
			// The list for pi.id is already there: several ships (levels) share one id.
			allPlayerInfo [pi.id.ToString ()].Add (pi);
		} else {
			allPlayerInfo.Add (allPlayerInfo.Count.ToString (), new List<PlayerInfo> ());
			allPlayerInfo [pi.id.ToString ()].Add (pi);
		}
	}
	public void AddEmptyData()
	{
		// Only opens an empty list under the next key; AddNewPlayerInfo then needs that key to
		// exist.
		allPlayerInfo.Add (allPlayerInfo.Count.ToString(),new List<PlayerInfo>());
	}
	public void AddNewPlayerInfo(int id)
	{
		PlayerInfo pi = PlayerInfo.Create(id,"one ship","player",1,1,5,100,500,1,120,2,1,"pship1-1",500,25,1,1);
		allPlayerInfo [id.ToString ()].Add (pi);
	}
	public void RemovePlayerInfo(int id)
	{
		// Removes the newest entry for that id; an empty list throws.
		allPlayerInfo [id.ToString ()].RemoveAt (allPlayerInfo [id.ToString ()].Count-1);
	}
	public void RemoveLast()
	{
		// Deletes the highest key, assuming keys run from "0" to count minus one.
		allPlayerInfo.Remove ((allPlayerInfo.Count-1).ToString());
	}
}
public class PlayerData2
{
	
}
[ System.Serializable ]
public class EnemyData
{
	public Dictionary<string,List<EnemyInfo>> allEnemyInfo = new Dictionary<string, List<EnemyInfo>>();
	public void Add(EnemyInfo ei)
	{
		// Same ordering rule as PlayerData.Add.
		if (ei.id < allEnemyInfo.Count) {
			allEnemyInfo [ei.id.ToString ()].Add (ei);
		} else {
			allEnemyInfo.Add (allEnemyInfo.Count.ToString (), new List<EnemyInfo> ());
			allEnemyInfo [ei.id.ToString ()].Add (ei);
		}
	}
	public void AddEmptyData()
	{
		allEnemyInfo.Add (allEnemyInfo.Count.ToString(),new List<EnemyInfo>());
	}
	public void AddNewEnemyInfo(int id)
	{
		EnemyInfo ei = EnemyInfo.Create(id,"one ship","enemy",1,1,5,100,500,1,"eship1-1",3,10,1,20,10);
		allEnemyInfo [id.ToString ()].Add (ei);
	}
	public void RemoveEnemyInfo(int id)
	{
		allEnemyInfo [id.ToString ()].RemoveAt (allEnemyInfo [id.ToString ()].Count-1);
	}
	public void RemoveLast()
	{
		allEnemyInfo.Remove ((allEnemyInfo.Count-1).ToString());
	}
}
public class EnemyData2
{

}
[ System.Serializable ]
public class WeaponModeData
{
	public List<WeaponModeInfo> allWeaponModeInfo = new List<WeaponModeInfo>();
	public void Add(WeaponModeInfo wmi)
	{
		allWeaponModeInfo.Add (wmi);
	}
	public void AddEmptyData()
	{
		WeaponModeInfo wmi = WeaponModeInfo.Create(allWeaponModeInfo.Count,0,0);
		allWeaponModeInfo.Add (wmi);
	}
	public void RemoveLast()
	{
		allWeaponModeInfo.RemoveAt (allWeaponModeInfo.Count-1);
	}
}
[ System.Serializable ]
public class WeaponData
{
	public List<WeaponInfo> allWeaponInfo = new List<WeaponInfo>();
	public void Add(WeaponInfo wi)
	{
		allWeaponInfo.Add (wi);
	}
	public void AddEmptyData()
	{
		WeaponInfo wi = WeaponInfo.Create (allWeaponInfo.Count, "Bullet", 0, 1, string.Empty, "pship1-1","pship3-1", 1, 70, "150", "xiaohuohua");
		allWeaponInfo.Add (wi);
	}
	public void RemoveLast()
	{
		allWeaponInfo.RemoveAt (allWeaponInfo.Count-1);
	}
}
[ System.Serializable ]
public class GameBaseData
{
	public List<RockUpSpeedInfo> allRockUpInfo = new List<RockUpSpeedInfo>();
	public List<RockVolumeInfo> allRockVolumeInfo = new List<RockVolumeInfo>();
	public void RockUpAdd(RockUpSpeedInfo rusi)
	{
		allRockUpInfo.Add (rusi);
	}
	public void RockVolumeAdd(RockVolumeInfo rvi)
	{
		allRockVolumeInfo.Add (rvi);
	}
	public void RockUpAddNew()
	{
		RockUpSpeedInfo rusi = RockUpSpeedInfo.Create(allRockUpInfo.Count,3,500);
		allRockUpInfo.Add (rusi);
	}
	public void RockVolumeAddNew()
	{
		RockVolumeInfo rvi = RockVolumeInfo.Create(allRockVolumeInfo.Count,200,1000,500,100);
		allRockVolumeInfo.Add (rvi);
	}
	public void RockUpDeleteLast()
	{
		allRockUpInfo.RemoveAt (allRockUpInfo.Count-1);
	}
	public void RockVolumeDeleteLast()
	{
		allRockVolumeInfo.RemoveAt (allRockVolumeInfo.Count-1);
	}
}
[ System.Serializable ]
public class BossData
{
	public List<BossInfo> allBossInfo = new List<BossInfo>();
	public void Add(BossInfo bi)
	{
		allBossInfo.Add (bi);
	}
	public void AddEmptyData()
	{
		BossInfo bi = BossInfo.Create(allBossInfo.Count, "Boss", 100,20,300,2,150,5,1,0,5,30,10);
		allBossInfo.Add (bi);
	}
	public void RemoveLast()
	{
		allBossInfo.RemoveAt (allBossInfo.Count-1);
	}
}
[ System.Serializable ]
public class ProptyData
{
	public Dictionary<string,List<ProptyInfo>> allProptyInfo = new Dictionary<string, List<ProptyInfo>>();
	public void Add(ProptyInfo pti)
	{
		// Entries whose type has no list yet are dropped without notice, so AddListProp must run
		// first for each type in order.
		if (pti.type < allProptyInfo.Count) {
			allProptyInfo [pti.type.ToString ()].Add (pti);
		}
	}
	public void AddListProp()
	{
		List<ProptyInfo> pi = new List<ProptyInfo> ();
		allProptyInfo.Add (allProptyInfo.Count.ToString (), pi);
	}
	public void AddEmptyPropty(int type)
	{
		// The current length of this type's list goes in as the fourth argument, and a missing key
		// for type throws before Create runs.
		ProptyInfo newpropty = ProptyInfo.Create (type, "Name", type, allProptyInfo[type.ToString()].Count, 100, 150, 5, 5, 5, "zprop1-1",100,100);
		Add (newpropty);
	}
	public void RemoveListProp()
	{
		// Removes the highest type key along with all its entries.
		allProptyInfo.Remove (( allProptyInfo.Count - 1).ToString ());
	}
	public void RemovePropByType(int type)
	{
		allProptyInfo [type.ToString ()].RemoveAt (allProptyInfo [type.ToString ()].Count - 1);
	}
}

[ System.Serializable ]
public class AchieveData
{
	public List<AchieveInfo> allAchieveInfo = new List<AchieveInfo>();
	public void Add(AchieveInfo ai)
	{
		allAchieveInfo.Add (ai);
	}
	public void AddEmptyData()
	{
		// Fills variable with "WinCount" and count 0; id follows the list count.
		AchieveInfo ai = AchieveInfo.Create (allAchieveInfo.Count, "sldkfjlsdf", 100, "WinCount","ach1",0);
		allAchieveInfo.Add (ai);
	}
	public void RemoveLast()
	{
		allAchieveInfo.RemoveAt (allAchieveInfo.Count -1);
	}
}

[System.Serializable]
public class GameRecordClass{
	private double _allTime;
	/// <summary>
	/// 战斗总时间.
	/// </summary>
	public double allTime{
		get { return _allTime; }
		set { _allTime = value; }
	}
	/// <summary>
	/// 杀死敌人数量
	/// </summary>
	/// <value>The enemy count.</value>
	public int enemyCount{ get; set; }
	/// <summary>
	/// 损失友方人数
	/// </summary>
	/// <value>The player count.</value>
	public int playerCount{ get; set; }

	/// <summary>
	/// 击杀boss数量.
	/// </summary>
	/// <value>The boss count.</value>
	public int bossCount{ get; set; }
	/// <summary>
	/// 道具拾取数量.
	/// </summary>
	/// <value>The prop count.</value>
	public int propCount{ get; set; }

	/// <summary>
	/// Sets every counter to zero explicitly, matching the defaults a new object already has.
	/// </summary>
	public GameRecordClass(){
		allTime = 0;
		enemyCount = 0;
		playerCount = 0;
		bossCount = 0;
		propCount = 0;
	}
}
