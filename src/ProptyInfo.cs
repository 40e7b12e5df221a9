/*
 * Holds the fixed numbers of one property item on top of the id and name inherited from BaseInfo;
 * Create fills every field at once by writing the backing fields directly.
 */
using System;
[System.Serializable]
public class ProptyInfo: BaseInfo{
	private int _type;
	private int _level;
	private double _power;
	private double _area;
	private double _moveSpeed;
	private double _continueTime;
	private int _holdCount;
	private string _pictureName;
	private double _price;
	private double _consume;
	public ProptyInfo(){
		
	}
	
	public int type{
		get{ 
			
			return _type;
		
		}
		set{ 
			
			_type = value;
		}	
	}
	
	public int level{
		get{ 
			
			return _level;
			
		}
		set{ 
			
			_level = value;
		}	
	}
	
	public double power{
		get{ 

			// Each double getter here casts through float, so values come back rounded to single
			// precision: a stored 0.1 reads as 0.100000001490116.
			return (float)_power;
			
		}
		set{ 
			
			_power = value;
		}	
	}
	
	
	public double area{
		get{ 
			return (float)_area;
			
		}
		set{ 
			
			_area = value;
		}	
	}
	
	public double moveSpeed{
		get{ 
			
			return (float)_moveSpeed;
			
		}
		set{ 
			
			_moveSpeed = value;
		}	
	}
	
	public double continueTime{
		get{ 
			
			return (float)_continueTime;
			
		}
		set{ 
			
			_continueTime = value;
		}	
	}
	
	public int holdCount{
		get{ 
			
			return _holdCount;
			
		}
		set{ 
			
			_holdCount = value;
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

	public double price{
		get{ 
			
			return (float)_price;
			
		}
		set{ 

			_price = value;
		}	
	}
	
	public double consume{
		get{ 
			
			return (float)_consume;
			
		}
		set{ 
			_consume = value;
		}	
	}
	
	
	/// <summary>
	/// Arguments map in order to the backing fields; speed, cTime and hCount fill moveSpeed,
	/// continueTime and holdCount.
	/// </summary>
	public static ProptyInfo Create(int id,string name,int type,int level,double power,double area,double speed,double cTime,int hCount,string picture,double price,double consume ){
		
		ProptyInfo pi = new ProptyInfo ();
		pi.id = id;
		pi.name = name;
		pi._type = type;
		pi._level = level;
		pi._power = power;
		pi._area = area;
		pi._moveSpeed = speed;
		pi._continueTime = cTime;
		pi._holdCount = hCount;
		pi._pictureName = picture;
		pi._price = price;
		pi._consume = consume;
		
		return pi;
	}
}
