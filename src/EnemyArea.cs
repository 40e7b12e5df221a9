/*
 * Acts as a trigger zone on a ship or tower and passes the opposing objects it detects to smParent
 * by message. A Player zone reacts only to Enemy-tagged colliders, and an Enemy zone only to
 * Player-tagged ones. Enter and stay send TriggleEnemy, and exit sends TriggleEnemyExit.
 */
using UnityEngine;

public class EnemyArea : MonoBehaviour {
	public GameObject smParent;
	public CustemType.RoleType currType;
	void OnTriggerEnter(Collider other)
	{
		
		if(currType==CustemType.RoleType.Player)
		{
			if(other.gameObject.tag =="Enemy")
			{
				smParent.SendMessage("TriggleEnemy",CheckTarget(other.gameObject));
			}
		}else if(currType==CustemType.RoleType.Enemy)
		{
			if(other.gameObject.tag =="Player")
			{
				smParent.SendMessage("TriggleEnemy",CheckTarget(other.gameObject));
			}
			
		}
		
	}
	void	OnTriggerStay(Collider other)
	{
		
		// While the parent's ShipMove or EnemyTower already has a currEnemy, staying contacts are
		// ignored, so the target is kept.
		if(smParent.GetComponent<ShipMove>())
		{
			if(smParent.GetComponent<ShipMove>().currEnemy !=null)
			{
				return;
			}
		}
		else if(smParent.GetComponent<EnemyTower>())
		{
			if(smParent.GetComponent<EnemyTower>().currEnemy !=null)
			{
				return;
			}
		}
		
		
		if(currType==CustemType.RoleType.Player)
		{
			if(other.gameObject.tag =="Enemy")
			{
				smParent.SendMessage("TriggleEnemy",CheckTarget(other.gameObject));
			}
		}else if(currType==CustemType.RoleType.Enemy)
		{
			if(other.gameObject.tag =="Player")
			{
				smParent.SendMessage("TriggleEnemy",CheckTarget(other.gameObject));
			}
			
		}
		
	}
	
	void	OnTriggerExit(Collider other)
	{
		if(currType==CustemType.RoleType.Player)
		{
			if(other.gameObject.tag =="Enemy")
			{
			smParent.SendMessage("TriggleEnemyExit",CheckTarget(other.gameObject));
			}
		}else if(currType==CustemType.RoleType.Enemy)
		{
			if(other.gameObject.tag =="Player")
			{
			smParent.SendMessage("TriggleEnemyExit",CheckTarget(other.gameObject));
			}
		}
	}
	
	/// <summary>
	/// Resolves the object that owns the hit collider. A ShipCollider child maps to its parent, and
	/// an HQ, ship or tower maps to itself. Anything else gives null, which is still sent.
	/// </summary>
	GameObject CheckTarget(GameObject other)
	{
		if(other.GetComponent<ShipCollider>())
		{
			return other.transform.parent.gameObject;
			
		}
		else if(other.GetComponent<BaseHQ>())
		{
			return other.gameObject;
		}
		else if(other.GetComponent<ShipMove>())
		{
			return other.gameObject;
		}
		else if(other.GetComponent<EnemyTower>())
		{
			return other.gameObject;
		}
		return null;
		
	}
	
}
