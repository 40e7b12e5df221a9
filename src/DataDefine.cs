/*
 * Serializable record types for achievements, bosses, enemies and the rock upgrade tables. Each is
 * a set of private backing fields behind get/set properties, plus a static Create factory that
 * fills every field in one call. BossInfo and EnemyInfo inherit id and name from BaseInfo, whose
 * fields are private, so their factories set those two through the properties and the rest
 * directly. The container classes in GameData call these factories to build default entries and
 * keep the results in lists or dictionaries.
 */
using UnityEngine;
using newTransform;

//成就数据
[ System.Serializable ]
public class AchieveInfo
{
	private int _id;
	private string _showInfo;
	private double _reward;
	private string _variable;
	private string _achievesprite;
	private int _count;

	public int id
	{
		get{ return _id; }
		set{ _id = value; }
	}
	public string showInfo
	{
		get{ return _showInfo; }
		set{ _showInfo = value; }
	}
	public double reward
	{
		// The getter narrows to float and back, so a stored 0.1 reads as 0.10000000149011612. The
		// setter and Create keep the full double, and every double property in this file reads
		// back the same way.
		get{ return (float)_reward; }
		set{ _reward = value; }
	}
	public string variable
	{
		get{ return _variable; }
		set{ _variable = value; }
	}
	public string achievesprite
	{
		get{ return _achievesprite; }
		set{ _achievesprite = value; }
	}
	public int count
	{
		get{ return _count; }
		set{ _count = value; }
	}
	/// <summary>
	/// Fields are set directly, bypassing the setters. AchieveData.AddEmptyData passes its current
	/// list count as id, so defaults get ids 0, 1, 2 in order.
	/// </summary>
	public static AchieveInfo Create( int id, string showinfo, double reward ,string variable,string achievesprite ,int count)
	{
		AchieveInfo ai = new AchieveInfo();
		ai._id = id;
		ai._showInfo = showinfo;
		ai._reward = reward;
		ai._variable = variable;
		ai._achievesprite = achievesprite;
		ai._count = count;
		return ai;
	}
}
//游戏中base数据
[ System.Serializable ]
public class BaseInfo
{
/// <summary>
/// Private, so subclasses reach id and name only through the properties below.
/// </summary>
private	int _id;
private	string _name;

	public int id
	{
		get{ return _id; }
		set{ _id = value; }
	}
	public string name
	{
		get{ return _name; }
		set{ _name = value; }
	}
}
//boss
[ System.Serializable ]
public class BossInfo:BaseInfo
{
	private double _power;
	private double _defense;
	private double _blood;
	private double _moveSpeed;
	private double _area;
	private double _shootSpeed;
	private int _weapon;
	private int _count;//武器数量
	private int _waveNum;//出现的波数  永久性
	private int _reward;//击杀奖励
	private int _rewardDiamond;

	public double power
	{
		get{ return (float)_power; }
		set{ _power = value; }
	}
	public double defense
	{
		get{ return (float)_defense; }
		set{ _defense = value; }
	}
	public double blood
	{
		get{ return (float)_blood; }
		set{ _blood = value; }
	}
	public double moveSpeed
	{
		get{ return (float)_moveSpeed; }
		set{ _moveSpeed = value; }
	}
	public double area
	{
		get{ return (float)_area; }
		set{ _area = value; }
	}
	public double shootSpeed
	{
		get{ return (float)_shootSpeed; }
		set{ _shootSpeed = value; }
	}

	public int weapon
	{
		get{ return _weapon; }
		set{ _weapon = value; }
	}
	public int count
	{
		get{ return _count; }
		set{ _count = value; }
	}
	public int waveNum
	{
		get{ return _waveNum; }
		set{ _waveNum = value; }
	}
	public int reward
	{
		get{ return _reward; }
		set{ _reward = value; }
	}
	public int rewardDiamond
	{
		get{ return _rewardDiamond; }
		set{ _rewardDiamond = value; }
	}

	/// <summary>
	/// count comes before weapon here, the reverse of the field order. So BossData.AddEmptyData's
	/// arguments 1 and 0 give count 1 and weapon 0, with waveNum 5, reward 30 and rewardDiamond 10.
	/// </summary>
	public static BossInfo Create( int id, string name, double power, double defense, double blood,double speed, double area, double shootspeed,int count,int weapon,int waveNum,int reward,int rewardDia)
	{
		BossInfo bi = new BossInfo();
		bi.id = id;
		bi.name = name;
		bi._power = power;
		bi._defense = defense;
		bi._blood = blood;
		bi._moveSpeed = speed;
		bi._area = area;
		bi._shootSpeed = shootspeed;
		bi._count = count;
		bi._weapon = weapon;
		bi._waveNum = waveNum;
		bi._reward = reward;
		bi._rewardDiamond = rewardDia;
		return bi;
	}
}
//敌人数据
[ System.Serializable ]
public class EnemyInfo:BaseInfo
{
	/// <summary>
	/// Free text, not an enum; EnemyData.AddNewEnemyInfo stores "enemy" here.
	/// </summary>
	private string _type;
	private int _level;
	private double _moveSpeed;
	private double _attackArea;
	private double _power;
	private double _blood;
	private int _weapon;
	private string _pictureName;
	private double _shootSpeed;
	private double _defense;

	private int _wCount;//武器数量
	private int _reward;//击杀奖励
	private int _rewardDiamond;

	public string type
	{
		get{ return _type; }
		set{ _type = value; }
	}
	public int level
	{
		get{ return _level; }
		set{ _level = value; }
	}
	public double moveSpeed
	{
		get{ return (float)_moveSpeed; }
		set{ _moveSpeed = value; }
	}
	public double attackArea
	{
		get{ return (float)_attackArea; }
		set{ _attackArea = value; }
	}
	public double power
	{
		get{ return (float)_power; }
		set{ _power = value; }
	}
	public double blood
	{
		get{ return (float)_blood; }
		set{ _blood = value; }
	}
	public int weapon
	{
		get{ return _weapon; }
		set{ _weapon = value; }
	}
	public string pictureName
	{
		get{ return _pictureName; }
		set{ _pictureName = value; }
	}
	public double shootSpeed
	{
		get{ return (float)_shootSpeed; }
		set{ _shootSpeed = value; }
	}
	public double defense
	{
		get{ return (float)_defense; }
		set{ _defense = value; }
	}
	public int wCount
	{
		get{ return _wCount; }
		set{ _wCount = value; }
	}
	public int reward
	{
		get{ return _reward; }
		set{ _reward = value; }
	}
	public int rewardDiamond
	{
		get{ return _rewardDiamond; }
		set{ _rewardDiamond = value; }
	}
	/// <summary>
	/// Arguments map by position. EnemyData.AddNewEnemyInfo's call gives level 1, moveSpeed 1,
	/// attackArea 5, power 100, blood 500, weapon 1, pictureName eship1-1, shootSpeed 3, defense
	/// 10, wCount 1, reward 20 and rewardDiamond 10.
	/// </summary>
	public static EnemyInfo Create( int id, string name, string type, int level, double mspeed, double area, double power, double blood, int weapon, string pname, double shootspeed, double defense,int wcount,int reward,int rewardDia)
	{
		EnemyInfo ei = new EnemyInfo();
		ei.id = id;
		ei.name = name;
		ei._type = type;
		ei._level = level;
		ei._moveSpeed = mspeed;
		ei._attackArea = area;
		ei._power = power;
		ei._blood = blood;
		ei._weapon = weapon;
		ei._pictureName = pname;
		ei._shootSpeed = shootspeed;
		ei._defense = defense;
		ei._wCount = wcount;
		ei._reward = reward;
		ei._rewardDiamond = rewardDia;
		return ei;
	}
}

//游戏基本数据管理
[ System.Serializable ]
public class GameBaseInfo
{

}
//核心提取速度数据
[ System.Serializable ]
public class RockUpSpeedInfo
{
	private int _speedLevel;
	private int _speed;
	private int _consume;

	public int speedLevel
	{
		get{ return _speedLevel; }
		set{ _speedLevel = value; }
	}
	public int speed
	{
		get{ return _speed; }
		set{ _speed = value; }
	}
	public int consume
	{
		get{ return _consume; }
		set{ _consume = value; }
	}

	/// <summary>
	/// GameBaseData.RockUpAddNew passes the list count as speedLevel, so each row's level equals
	/// its index, with speed 3 and consume 500 as defaults.
	/// </summary>
	public static RockUpSpeedInfo Create( int speedlevel, int speed, int consume)
	{
		RockUpSpeedInfo rusi = new RockUpSpeedInfo();
		rusi._speedLevel = speedlevel;
		rusi._speed = speed;
		rusi._consume = consume;
		return rusi;
	}
}
//核心提取容量数据
[ System.Serializable ]
public class RockVolumeInfo
{
	private int _volumeLevel;
	private int _currentVolume;
	private int _maxVolume;
	private int _consume;
	/// <summary>
	/// Unlike the int fields beside it, this is read back through a float cast in baseBlood.
	/// </summary>
	private double _baseBlood;

	public int volumeLevel
	{
		get{ return _volumeLevel; }
		set{ _volumeLevel = value; }
	}
	public int currentVolume
	{
		get{ return _currentVolume; }
		set{ _currentVolume = value; }
	}
	public int maxVolume
	{
		get{ return _maxVolume; }
		set{ _maxVolume = value; }
	}
	public int consume
	{
		get{ return _consume; }
		set{ _consume = value; }
	}
	public double baseBlood
	{
		get{ return (float)_baseBlood; }
		set{ _baseBlood = value; }
	}

	/// <summary>
	/// RockVolumeAddNew calls this with the list count as level, then 200, 1000, 500 and 100, so a
	/// default row starts with currentVolume 200 below maxVolume 1000. Create does not check that
	/// order.
	/// </summary>
	public static RockVolumeInfo Create( int volumelevel, int currvolume, int maxvolume, int consume, double baseblood)
	{
		RockVolumeInfo rvi = new RockVolumeInfo();
		rvi._volumeLevel = volumelevel;
		rvi._currentVolume = currvolume;
		rvi._maxVolume = maxvolume;
		rvi._consume = consume;
		rvi._baseBlood = baseblood;
		return rvi;
	}
}
