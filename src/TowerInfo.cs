/*
 * Holds one tower's combat stats and rewards on top of the inherited id and name, filled in one
 * step by Create.
 */
using UnityEngine;
using System;
[System.Serializable]
public class TowerInfo: BaseInfo {
	private double _power;
	private double _attackArea;
	private int _weapon;
	private double _blood;
	private double _defense;
	private double _shootSpeed;
	private int _wCount;
	private int _reward;//这个敌人战胜时候的奖励
	private int _rewardDiamond;//战胜这个敌人所能获得的钻石数量

	public TowerInfo(){

	}
	
	public double power{
		get{ 
			
			// As in the other info types, doubles pass through float when read, so any precision
			// beyond single precision is lost.
			return (float)_power;
		}
		set{ 
			
			_power = value;
		}	
	}
	
	public double attackArea{
		get{ 
			
			return (float)_attackArea;
		}
		set{ 
			
			_attackArea = value;
		}	
	}
	
	public int weapon{
		get{ 
			
			return _weapon;
		}
		set{ 
			_weapon = value;
		}	
	}
	
	public double blood{
		get{ 
			
			return (float)_blood;
			
		}
		set{ 
			
			_blood = value;
		}	
	}
	
	
	public double defense{
		get{ 
			
			return (float)_defense;
			
		}
		set{ 
			
			_defense = value;
		}	
	}
	
	public double shootSpeed{
		get{ 
			
			return (float)_shootSpeed;
			
		}
		set{ 
			
			_shootSpeed = value;
		}	
	}
	
	public int wCount{
		get{ 
			
			return _wCount;
			
		}
		set{ 
			_wCount = value;
		}	
	}
	
	public int reward{
		get{ 
			
			return _reward;
			
		}
		set{ 
			
			_reward = value;
		}	
	}

	public int rewardDiamond{
		get{ 
			
			return _rewardDiamond;
			
		}
		set{ 
			
			_rewardDiamond = value;
		}	
	}
	
	
	/// <summary>
	/// pow, area, wea, wcount and rewardDia fill power, attackArea, weapon, wCount and
	/// rewardDiamond; weapon is stored as an int.
	/// </summary>
	public static TowerInfo Create(int id,string name ,double pow ,double area ,int wea ,double blood ,double defense,double shootspeed ,int wcount ,int reward,int rewardDia ){
		
		TowerInfo ti = new TowerInfo ();
		ti.id = id;
		ti.name = name;
		ti._power = pow;
		ti._attackArea = area;
		ti._weapon = wea;
		ti._blood = blood;
		ti._defense = defense;
		ti._shootSpeed = shootspeed;
		ti._wCount = wcount;
		ti._reward = reward;
		ti._rewardDiamond = rewardDia;
		
		return ti;
	}
}
