/*
 * Flies a thrown item to a chosen point and then damages nearby enemy-side units. Init sets the
 * sprite and speed, places a target marker at the destination and subscribes to ShipControl's
 * tick, so the item moves only while that tick runs. On arrival it removes the marker, damages
 * every enemy ship in range except the HQ, spawns an explosion and destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class RockMove : MonoBehaviour {
	public float moveSpeed;
	public Vector3 targetVec;
	private ProptyInfo pti;

	private targetSignControl tsc;

	// Use this for initialization
	void Start () {
	}

	public void Init(ProptyInfo pti,Vector3 targetvec)
	{
		this.pti = pti;
		GetComponent<tk2dSprite>().SetSprite(pti.pictureName);
		GetComponent<tk2dSprite>().Build();
			
		moveSpeed = (float)pti.moveSpeed;
		targetVec = targetvec;
		
		// The marker shares this object's parent and sits at the target point.
		tsc = ((GameObject)Instantiate(Resources.Load("Prefabs/UI/targetSign"),Vector3.zero,Quaternion.identity)).GetComponent<targetSignControl>();
		tsc.gameObject.transform.parent= base.gameObject.transform.parent;
		tsc.transform.position = targetvec;
		// OnDisable removes this subscription. Delegates to the same method on the same instance
		// compare equal.
		ShipControl.HandleUpdate += new ShipControl.Handle(FixedUpdated);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void 	FixedUpdated(GameObject e)
	{
		Move();
	}
	void Move()
	{
		// The Lerp fraction is speed divided by remaining distance, so each tick covers speed
		// times deltaTime units. Example: speed 10, distance 50, dt 0.02 gives t = 0.004, a move
		// of 0.2. Once t reaches 1, Lerp lands exactly on the target, so the equality check
		// succeeds.
		float t = moveSpeed / Vector3.Distance(transform.position, targetVec)  * Time.deltaTime;
		transform.position = Vector3.Lerp(transform.position, targetVec, t);
		if(base.transform.position == targetVec)
		{
			Destroy(tsc.gameObject);
			AttackSuccess(GetEnemys());
		}
	}
	
	
	List<GameObject> GetEnemys()
	{
		
		float lenght = WholeControl.Instance.GetGameLength((float)pti.area);
		List<GameObject> targetList = new List<GameObject>();
		for(int i = 0;i<WholeControl.Instance.eshipLists.Count;i++)
		{
			// Range is measured from the item's x and y at z = -1. Only eshipLists is searched,
			// and HQs are excluded.
			var distance = Vector3.Distance(new Vector3(base.transform.position.x,base.transform.position.y,-1f), WholeControl.Instance.eshipLists[i].transform.position);
			if(distance < lenght&&WholeControl.Instance.eshipLists[i].GetComponent<BaseHQ>()==null)
			{
				targetList.Add(WholeControl.Instance.eshipLists[i]);
			}
			
		}
		
		return  targetList;
	
	}
	
	
	
	
	public void AttackSuccess(List<GameObject> targets)
	{
		foreach(GameObject targetItem in targets)
		{
			SendMessageByTarget(targetItem);
		}
		
		WholeControl.Instance.InstantiateOther("Prefabs/Property/daojubaozha",transform.position);
		WholeControl.Instance.soundControl.PlaySound(20);
		Destroy(gameObject);	
	}
	void	SendMessageByTarget(GameObject temptarget)
	{
			if(temptarget!=null)
			{
				if(temptarget.GetComponent<ShipMove>())
				{
					// Damage goes to the first matching component in this order.
					temptarget.GetComponent<ShipMove>().DecreaseBlood((float)pti.power);
				}
				else if(temptarget.GetComponent<BaseHQ>())
				{
					temptarget.GetComponent<BaseHQ>().DecreaseBlood((float)pti.power);
				}
				else if(temptarget.GetComponent<EnemyTower>())
				{
					temptarget.GetComponent<EnemyTower>().DecreaseBlood((float)pti.power);
				}
				else if(temptarget.GetComponent<BossMove>())
				{
					temptarget.GetComponent<BossMove>().DecreaseBlood((float)pti.power);
				}
				
			}
		
		
	}
	void OnDisable()
	{
		ShipControl.HandleUpdate -= new ShipControl.Handle(FixedUpdated);
	}
	
	
	
}
