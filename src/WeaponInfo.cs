/*
 * Describes a weapon's projectile, including its speed, visuals, size, blast area, sounds and hit
 * effect, and Create builds it. Bullet and the homing movement read it: weaponSpeed sets the
 * homing start speed at 20% and also its cap, scale multiplies the bullet's local scale, an empty
 * trailName leaves trails off, and hitParticaleName names the hit effect prefab.
 */
using UnityEngine;
using System;
[System.Serializable]
public class WeaponInfo: BaseInfo{
	private int _type;
	private double _weaponSpeed;
	private string _particleName;
	private string _pictureName;
	private string _trailName;//标识用哪个Trail
	private double _scale ;
	private double _bombArea;
	/// <summary>
	/// Comma-separated sound ids read by Bullet: field 0 is the launch sound and field 1 the death
	/// sound, which plays only when above zero.
	/// </summary>
	private string _relateNum;//关联的声音
	private string _hitParticaleName;//打击到目标产生的特效

	public WeaponInfo(){
		
	}
	
	public int type{
		get{
			
			return _type;
		}
		set{
			
			_type = value;
		}	
	}
	
	public double weaponSpeed{
		get{
			
			// Read through float like the other doubles here.
			return (float)_weaponSpeed;
		}
		set{
			
			_weaponSpeed = value;
		}	
	}
	
	public string particleName{
		get{
			
			return _particleName;
		}
		set{
			
			_particleName = value;
		}	
	}
	
	public string pictureName{
		get{
			
			return _pictureName;
		}
		set{
			
			_pictureName = value;
		}	
	}
	
	public string trailName{
		get{
			
			return _trailName;
		}
		set{
			
			_trailName = value;
		}	
	}	
	
	public double scale{
		get{
			
			return (float)_scale;
		}
		set{
			
			_scale = value;
		}	
	}	
	
	
	public double bombArea{
		get{
			
			return (float)_bombArea;
		}
		set{
			
			_bombArea = value;
		}	
	}
	
	public string relateNum{
		get{
			
			return _relateNum;
		}
		set{
			
			_relateNum = value;
		}	
	}
		

	public string hitParticaleName{
		get{
			
			return _hitParticaleName;
		}
		set{
			
			_hitParticaleName = value;
		}	
	}
	
	
	public static WeaponInfo Create(int id ,string name,int type, double speed,string particlename,string picturename,string trailname,double scale,double bombarea, string relatenum,string hitname){
		
		WeaponInfo wi = new WeaponInfo ();
		wi.id = id;
		wi.name = name;
		wi._type = type;
		wi._weaponSpeed = speed;
		wi._particleName = particlename;
		wi._pictureName = picturename;
		wi._trailName = trailname;
		wi._scale = scale;
		wi._bombArea = bombarea;
		wi._relateNum = relatenum;
		wi._hitParticaleName = hitname;
		
		return wi;
	}
}
