/*
 * Holds one player ship's stats, with Create filling them by argument position. Each double getter
 * casts through float, so a value reads back at float precision: a stored 0.1 returns about
 * 0.10000000149. The int and string properties return exactly what was stored.
 */
using UnityEngine;
using newTransform;

//玩家舰船数据
[ System.Serializable ]
public class PlayerInfo:BaseInfo
{
	private string _type;
	private int _level;
	private double _moveSpeed;
	private double _attackArea;
	private double _power;
	private double _blood;
	private int _weapon;
	private int _rockValue;//建造消耗的矿石
	private double _showCD;//按钮冷却时间
	private double _createCD;//建造时间
	private string _pictureName;
	private int _consume;//升级消耗的钻石 -1为最高级
	private double _defence;
	private double _shootSpeed;
	private int _wCount;//武器数量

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
		// The float cast here rounds the stored double on every read, as in the other double
		// properties.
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
	public int rockValue
	{
		get{ return _rockValue; }
		set{ _rockValue = value; }
	}
	public double showCD
	{
		get{ return (float)_showCD; }
		set{ _showCD = value; }
	}
	public double createCD
	{
		get{ return (float)_createCD; }
		set{ _createCD = value; }
	}
	public string pictureName
	{
		get{ return _pictureName; }
		set{ _pictureName = value; }
	}
	public int consume
	{
		get{ return _consume; }
		set{ _consume = value; }
	}
	public double defence
	{
		get{ return (float)_defence; }
		set{ _defence = value; }
	}
	public double shootSpeed
	{
		get{ return (float)_shootSpeed; }
		set{ _shootSpeed = value; }
	}
	public int wCount
	{
		get{ return _wCount; }
		set{ _wCount = value; }
	}
	/// <summary>
	/// Arguments map by position, as in EnemyInfo.Create; the PlayerData default gives level 1,
	/// speed 1, area 5, power 100, blood 500, weapon 1, rock 120 and consume 500.
	/// </summary>
	public static PlayerInfo Create( int id, string name, string type, int level, double mspeed, double area, double power, double blood, int weapon, int rockvalue, double showcd, double createcd, string pname, int consume, double defence, double shootspeed, int wcount)
	{
		// Create writes the backing fields directly; id and name go through the BaseInfo members.
		PlayerInfo pi = new PlayerInfo();
		pi.id = id;
		pi.name = name;
		pi._type = type;
		pi._level = level;
		pi._moveSpeed = mspeed;
		pi._attackArea = area;
		pi._power = power;
		pi._blood = blood;
		pi._weapon = weapon;
		pi._rockValue = rockvalue;
		pi._showCD = showcd;
		pi._createCD = createcd;
		pi._pictureName = pname;
		pi._consume = consume;
		pi._defence = defence;
		pi._shootSpeed = shootspeed;
		pi._wCount = wcount;
		return pi;
	}
}
