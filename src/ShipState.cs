/*
 * Holds per-ship targeting data; ShipMove writes currEnemyType as its target changes.
 */
using UnityEngine;

public class ShipState : MonoBehaviour {
	public float shipArea;
	public CustemType.CurrEnemyType currEnemyType=CustemType.CurrEnemyType.no;
	
}
