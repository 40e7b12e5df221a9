/*
 * LevelInfo holds one level's setup on top of BaseInfo's id and name. Tower and EnemyL are small
 * public-field records for the towers and enemy entries a level lists. LevelInfo.Create stores the
 * given lists and arrays by reference, so later edits through LevelData's helpers change the
 * caller's objects too.
 */
using System.Collections.Generic;
using newTransform;

[ System.Serializable ]
//关卡数据
public class LevelInfo:BaseInfo
{
	/// <summary>
	/// Kept as a string; LevelData.AddEmptyData passes "1000".
	/// </summary>
	private string _baseBlood;
	private int _bossId;
	private List<EnemyL> _enemyDataLists = new List<EnemyL>();
	private List<Tower> _allTowerData = new List<Tower>();
	private int _npcMaxCount;
	/// <summary>
	/// Two-slot defaults that Create replaces with the caller's arrays, which need not be two long.
	/// </summary>
	private int[] _npcRefreshCount = new int[2];
	private int[] _npcRefreshTime = new int[2];
	private double _firstWinReward;
	private double _secondWinReward;
	private double _failReward;

	public string baseBlood
	{
		get{ return _baseBlood; }
		set{ _baseBlood = value; }
	}
 	public List<EnemyL> enemyDataLists
	{ 
		get
		{
			return _enemyDataLists; 
		}
		set{ _enemyDataLists = value; }
	}
	public List<Tower> allTowerData
	{
		get{ return _allTowerData; }
		set{ _allTowerData = value; }
	}
	public int bossId
	{
		get{ return _bossId; }
		set{ _bossId = value; }
	}
	public int npcMaxCount
	{
		get{ return _npcMaxCount; }
		set{_npcMaxCount = value; }
	}
	public int[] npcRefreshCount
	{
		get{ return _npcRefreshCount; }
		set{ _npcRefreshCount = value; }
	}
	public int[] npcRefreshTime
	{
		get{ return _npcRefreshTime; }
		set{ _npcRefreshTime = value; }
	}
	public double firstWinReward
	{
		get{ return _firstWinReward; }
		set{ _firstWinReward = value; }
	}
	public double secondWinReward
	{
		get{ return _secondWinReward; }
		set{ _secondWinReward = value; }
	}
	public double failReward
	{
		get{ return _failReward; }
		set{ _failReward = value; }
	}

	public static LevelInfo Create(int id,string name,List<Tower> towerdata,List<EnemyL> enemydata,string blood,int bossid,int npcmax,int[] refreshCount,int[] refreshTime,double firstWinReward,double secondWinReward,double failReward)
	{
		LevelInfo li = new LevelInfo ();
		li.id = id;
		li.name = name;
		li._allTowerData = towerdata;
		li._enemyDataLists = enemydata;
		li._baseBlood = blood;
		li._bossId = bossid;
		li._npcMaxCount = npcmax;
		li._npcRefreshCount = refreshCount;
		li._npcRefreshTime = refreshTime;
		li._firstWinReward = firstWinReward;
		li._secondWinReward = secondWinReward;
		li._failReward = failReward;
		return li;
	}
	
}

[ System.Serializable ]
public class Tower
{
	public int towerid;
	/// <summary>
	/// This is newTransform.Vector3, a double-based class, since only that namespace is imported
	/// here.
	/// </summary>
	public Vector3 position;
	public Tower(int id,Vector3 pos)
	{
		towerid = id;
		position = pos;
	}
	/// <summary>
	/// The parameterless constructor gives towerid 0 and a null position; Tower(id, pos) sets both.
	/// </summary>
	public Tower(){}
}
[ System.Serializable ]
public class EnemyL
{
	public int enemyId;
	public int enemyLevel;
	public EnemyL(int id,int level)
	{
		enemyId = id;
		enemyLevel = level;
	}
	/// <summary>
	/// Leaves both fields at 0.
	/// </summary>
	public EnemyL(){}
}
