/*
 * Pairs a mode number with a weapon id on top of the inherited id; Create sets those three and
 * leaves the inherited name unset.
 */
using UnityEngine;
[System.Serializable]
public class WeaponModeInfo:BaseInfo {
	private int _mode;
	private int _weaponId;
	
	public WeaponModeInfo(){

	}
	
	public int mode{
		get{
			
			return _mode;
			
		}
		set{
			
			_mode = value;
		}	
	}
	
	public int weaponId{
		get{
			
			return _weaponId;
		}
		set{
			
			_weaponId = value;
		}	
	}	
	
	public static WeaponModeInfo Create(int id,int mode,int weaponid){
		
		WeaponModeInfo wmi = new WeaponModeInfo ();
		wmi.id = id;
		wmi._mode = mode;
		wmi._weaponId = weaponid;
				
		return wmi;
	}
}
