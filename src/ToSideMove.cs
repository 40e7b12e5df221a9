/*
 * Moves a bullet in two stages. It first swings to a point 0.7 units to the left or right of the
 * firing ship, then homes in on its target with rising speed. The stages run from FixedUpdated on
 * ShipControl.HandleUpdate, while Update checks for arrival and picks the nearest new target when
 * the old one is gone. On arrival, or after travelling too far once it has retargeted, it hits
 * everything within the bomb radius and removes this component. The bullet field is filled lazily
 * by the tick methods, so Update does nothing before the first tick.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Bullet))]
public class ToSideMove : MonoBehaviour {
	public GameObject target;
	private Vector3 targetPos;
	
	private Vector3 secondPos;
	private Vector3 direction;
	
	private float moveSpeed;
	private float maxSpeed;
	private Bullet bullet;
	private int state;//0 移动到第二个目标，1 移动到目标
	private float deltaTime;
	private int findCount;			//超出时间计数
	private Vector3 findVec;			//子弹位置
	private Vector3 startVec;			//开始位置
	private float area;				//范围
	#region	初始化
	void Start () {
		
	}
	
	/// <summary>
	/// Needs the Bullet's target, parent and wi set beforehand. Speed starts at 20% of
	/// wi.weaponSpeed, and a range of zero removes the bullet at once.
	/// </summary>
	public void Init(bool leftOrRigth,float attackarea)
	{
		Bullet bulletTemp = GetComponent<Bullet>();

		target = bulletTemp.target;
		targetPos = target.transform.position;
		moveSpeed = (float)bulletTemp.wi.weaponSpeed*0.2f;
		maxSpeed = (float)bulletTemp.wi.weaponSpeed;

		if(leftOrRigth)
			secondPos = (bulletTemp.parent.transform.right.normalized*0.7f + bulletTemp.parent.transform.position);
		else
			secondPos = (bulletTemp.parent.transform.right.normalized*-0.7f + bulletTemp.parent.transform.position);
		state = 0;
		deltaTime = ShipControl.TotalTime;
		area = WholeControl.Instance.GetGameLength(attackarea);
		startVec = Vector3.zero;
		findCount = 0;
		ShipControl.HandleUpdate += FixedUpdated;
		
		if(area == 0){		//如果范围为0 删除
			bulletTemp.LoseEfficacy();
			DestroyMySelf();
		}
	}
	
	/// <summary>
	/// Returns -1 without a bullet or parent, the attack area of whichever ShipMove, EnemyTower or
	/// BossMove the parent carries, or 0 when none applies.
	/// </summary>
	private float GetParentArea()
	{
		if(bullet==null || bullet.parent==null)return -1;
		if(bullet.parent.GetComponent<ShipMove>())
		{
			ShipMove s = bullet.parent.GetComponent<ShipMove>();
			if(s.pi != null){
				return (float)s.pi.attackArea;
			}else if(s.ei != null){
				return (float)s.ei.attackArea;
			}
		}
		else if(bullet.parent.GetComponent<EnemyTower>())
		{
			EnemyTower e = bullet.parent.GetComponent<EnemyTower>();
			if(e.ti != null){
				return (float)e.ti.attackArea;
			}
		}
		else if(bullet.parent.GetComponent<BossMove>())
		{
			BossMove e = bullet.parent.GetComponent<BossMove>();
			if(e.bi != null){
				return (float)e.bi.area;
			}
		}
		return 0;
	}
	#endregion
	void Update () {
		if(bullet!=null && bullet.isMove)
		{
			if(target!=null && target.activeInHierarchy)
			{
				// Unity's Vector3 equality is approximate, and Move's Lerp reaches targetPos
				// exactly once t reaches 1.
				if(transform.position == targetPos)
				{
					bullet.AttackSuccess(AttackAreaTraget(),transform.position);
					DestroyMySelf();
				}
			}
			else
			{
				// Each frame without a live target picks the nearest one again and counts up,
				// until findCount is frozen at -1.
				FindTarget();
				if(findCount != -1)findCount ++;
			}
				
			// After retargeting, findVec stays zero while the bullet is within area of where
			// homing began. The first frame outside records the position and freezes findCount at
			// -1, and Move then explodes after another area distance.
			if(findCount >= 1 && startVec != Vector3.zero){
				if(Vector3.Distance(startVec,transform.position) < area){
					findVec = Vector3.zero;
				}else{
					findVec = transform.position;
					findCount = -1;
				}
			}
		}
	}
	
	private void FixedUpdated(GameObject e)
	{
		switch(state)
		{
		case 0:
			MoveToSide();
			break;
		case 1:
			Move();
			break;
		}
	}
	
	private void MoveToSide()
	{//到达第二个目标点，切换到第一个目标点
		if(bullet!=null && bullet.isMove)//初始化时候第一次会用到script，会出现找不到bullet组件 
		{
			// Swings at half of moveSpeed. Like the homing step, t scales with the remaining
			// distance, so each tick covers about moveSpeed × 0.5 × deltaTime units.
			float t = moveSpeed*0.5f/Vector3.Distance(secondPos,transform.position) *Time.deltaTime;
			transform.position = Vector3.Lerp(transform.position,secondPos,t);
			
			Vector3 dirVector = targetPos - transform.position;//个体向量 
			// The large angle and magnitude limits make the nose snap to the target direction in
			// one tick.
			transform.up = Vector3.RotateTowards(transform.up, dirVector,50,90);
			if(transform.position == secondPos)
			{
				state = 1;
			}
		}
		else
		{
			bullet = GetComponent<Bullet>();
		}
	}
	
	
	
	private void Move()
	{//移动到第一个目标点
		if(bullet!=null && bullet.isMove)
		{
			try
			{
				if(startVec==Vector3.zero)
					startVec = transform.position;
				
				if(target!=null){
					targetPos = target.transform.position;
				}
				//速度改变
				float t = moveSpeed/Vector3.Distance(targetPos,transform.position) *Time.deltaTime;
				moveSpeed = (moveSpeed+Time.deltaTime*2 >= maxSpeed*2 ? maxSpeed : moveSpeed+Time.deltaTime*2);
				transform.position = Vector3.Lerp(transform.position,targetPos,t);
				
				Vector3 dirVector = Vector3.zero;
				// Turns toward the target at 5 radians per second, so a retargeted bullet curves
				// rather than snapping.
				dirVector = targetPos - transform.position;//个体向量 
				transform.up = Vector3.RotateTowards(transform.up, dirVector,5*Time.deltaTime,10*Time.deltaTime);
				
				//出范围自爆开始
				if(findCount==-1 && findVec != Vector3.zero && Vector3.Distance(transform.position,findVec) >= area && transform.position != targetPos)
				{
					bullet.AttackSuccess(AttackAreaTraget(),transform.position);
					DestroyMySelf();
				}
				//出范围自爆结束
			}
			catch (System.Exception e)
			{
				Debug.LogWarning("Exception : " + e.StackTrace);
			}
		}
		else
		{
			bullet = GetComponent<Bullet>();
		}
	}
	
	//  选择攻击目标 开始
	
	List<GameObject> AttackAreaTraget ()
	{
		area = WholeControl.Instance.GetGameLength((float)bullet.wi.bombArea);
		List<GameObject> ListTarget = new List<GameObject>();
		ListTarget.Add(target);
		if(bullet.bulletType == CustemType.RoleType.Player)
		{
			for(int i=0 ; i< WholeControl.Instance.eshipLists.Count ; i ++)
			{
				if(target != WholeControl.Instance.eshipLists[i])
				{
					float distance = Vector3.Distance(transform.position , WholeControl.Instance.eshipLists[i].transform.position);
					if(distance < area)
						ListTarget.Add(WholeControl.Instance.eshipLists[i]);
				}
			}
		}
		else if(bullet.bulletType == CustemType.RoleType.Enemy)
		{
			for(int i=0 ; i< WholeControl.Instance.pshipLists.Count ; i ++)
			{
				if(target != WholeControl.Instance.pshipLists[i])
				{
					float distance = Vector3.Distance(transform.position , WholeControl.Instance.pshipLists[i].transform.position);
					if(distance < area)
						ListTarget.Add(WholeControl.Instance.pshipLists[i]);
				}
			}
		}
		return ListTarget;
	}

	/// <summary>
	/// Picks the nearest ship on the opposing side, and on ties keeps the earliest one in the list.
	/// With no ships left the bullet loses effect and the component is removed. Each retarget
	/// lowers moveSpeed by 1.
	/// </summary>
	private void FindTarget()
	{
		float distance = 0;
		int minIndex = -1;
		
		if(bullet.bulletType == CustemType.RoleType.Player)
		{
			if(WholeControl.Instance.eshipLists.Count == 0){
				DestroyMySelf();
				bullet.LoseEfficacy();
				return;
			}
			for(int i=0 ; i< WholeControl.Instance.eshipLists.Count ; i ++)
			{
				float tempDis = Vector3.Distance(transform.position , WholeControl.Instance.eshipLists[i].transform.position);
				if(i ==0)
				{
					distance = tempDis;
					minIndex = 0;
				}
				else
				{
					if(distance > tempDis)
					{
						distance = tempDis;
						minIndex = i;
					}
				}
			}
			target = WholeControl.Instance.eshipLists[minIndex];
		}
		else if(bullet.bulletType == CustemType.RoleType.Enemy)
		{
			if(WholeControl.Instance.pshipLists.Count == 0){
				DestroyMySelf();
				bullet.LoseEfficacy();
				return;
			}
			for(int i=0 ; i< WholeControl.Instance.pshipLists.Count ; i ++)
			{
				float tempDis = Vector3.Distance(transform.position , WholeControl.Instance.pshipLists[i].transform.position);
				if(i ==0)
				{
					distance = tempDis;
					minIndex = 0;
				}
				else
				{
					if(distance > tempDis)
					{
						distance = tempDis;
						minIndex = i;
					}
				}
				
			}
			target = WholeControl.Instance.pshipLists[minIndex];
		}
		bullet.target = target;
		moveSpeed -= 1;
	}
	//  选择攻击目标 结束
	
	private void DestroyMySelf()
	{
		target = null;
		ShipControl.HandleUpdate -= FixedUpdated;
		Destroy(this);
	}
	
	void OnDisable()
	{
		ShipControl.HandleUpdate -= FixedUpdated;
	}
}
