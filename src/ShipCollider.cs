/*
 * Relays messages from a ship's collider child to its owners.
 */
using UnityEngine;

public class ShipCollider : MonoBehaviour {
	public GameObject smParent;
	
	void CrrectxValue(GameObject crrectx){
		smParent.SendMessage ("CrrectxValue", crrectx);
	}	
	void DecreaseBlood(float value)
	{
		transform.parent.gameObject.SendMessage("DecreaseBlood",value);
	}
	
}
