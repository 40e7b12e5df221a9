/*
 * Steers a missile-like bullet in two phases: it first flies forward while turning toward its
 * target, then homes straight in once it is aligned. Init reads the target and weapon speed from
 * the sibling Bullet and subscribes FixedUpdated to ShipControl.HandleUpdate, and that
 * subscription drives all movement. Update checks for hits and retargets when the target is gone
 * or inactive. A retargeted bullet keeps flying until it has travelled area beyond the point where
 * it left its starting range, then expires. DestroyMySelf removes only this component, leaving the
 * GameObject to Bullet's pooling.
 */
using UnityEngine;
//用于类似于导弹的子弹，对调头有需求的子弹
[RequireComponent(typeof(Bullet))]
public class BackToFrontMove : MonoBehaviour {
	
	public GameObject target;//目标	
	private Vector3 targetPos;
	private Vector3 secondPos;
	private Vector3 direction;
	private float moveSpeed;
	private float maxSpeed;//最大速度
	private Bullet bullet;
	/// <summary>
	/// 0 is the turning phase handled by Move and 1 the direct homing of DirectMove; FindTarget
	/// puts 1 back to 0.
	/// </summary>
	private int state;//0代表调头
	/// <summary>
	/// -1 latches once findVec has been recorded, which stops both the counting and the range check
	/// in Update.
	/// </summary>
	public int findCount;//用于寻找几次目标，用于计数，找过一次之后就会有一个空返回 
	public float area;//去找敌人的范围
	public Vector3 startVec;//开始位置
	public Vector3 findVec;//找到目标时候的位置
	
	void Start () {

	}

	/// <summary>
	/// Must run after Bullet.Init, since it reads the target and weapon speed from it. Example:
	/// weaponSpeed 10 starts the bullet at speed 2 and caps it at 10.
	/// </summary>
	public void Init(int index,float attackArea) {
	  Bullet b = GetComponent<Bullet>();
	  target = b.target;
	  targetPos = target.transform.position;
	  direction = targetPos - transform.position ;

	  transform.up = direction;
	  moveSpeed = (float)b.wi.weaponSpeed * 0.2f ;
	  maxSpeed = (float)b.wi.weaponSpeed ;
	  state = 0;

	  //算出在这次战斗中获取的真实距离
	  area = WholeControl.Instance.GetGameLength(attackArea);
	  // Movement only happens while this subscription is live. Both removals pass a fresh
	  // delegate, which still matches because delegate equality compares target and method.
	  ShipControl.HandleUpdate += new ShipControl.Handle(FixedUpdated);
	  startVec = Vector3.zero;
	  findCount = 0;
	  if(area == 0)//如果防御塔不能攻击够得到敌人那么直接失效
	  {
		b.LoseEfficacy();
		DestroyMySelf();
	  }
	 }

	private float GetParentArea()//获得防卫塔的自动寻敌范围
	{
		//是什么类型的舰船打出来的
		if(bullet.parent.GetComponent<ShipMove>()){
			ShipMove sm = bullet.parent.GetComponent<ShipMove>();
			if(sm.pi != null){
				return (float)sm.pi.attackArea;
			}
			if(sm.ei != null){
				return (float)sm.ei.attackArea;
			}
		}else if(bullet.parent.GetComponent<EnemyTower>()){
			EnemyTower et = bullet.parent.GetComponent<EnemyTower>();
			if(et.ti != null){
				return (float)et.ti.attackArea;
			}
		}else if(bullet.parent.GetComponent<BossMove>()){
			BossMove bm =bullet.parent.GetComponent<BossMove>();
			if(bm.bi != null){
				return (float)bm.bi.area;
			}
		}
		return 0;
	}



	void Update () {
		if(bullet != null && bullet.isMove){
			if(target!= null && target.activeInHierarchy)
			{
				// A hit is a distance of 0.66 units or less, checked here rather than in the
				// movement code.
				if(Vector3.Distance(transform.position,target.transform.position) <= 0.66f)
				{
					bullet.AttackSuccess();
					DestroyMySelf();
				}
			}
			else
			{	
				// Runs on every frame the target is missing or inactive, so findCount counts
				// frames without a target rather than retargets.
				FindTarget();
				if(findCount != -1)
				{
					findCount ++;
				}
			}	

			// startVec stays zero until the first Move call, so this waits for movement to begin.
			// Leaving area around startVec records findVec once and sets findCount to -1.
			if(findCount >= 1 && startVec != Vector3.zero)
			{
				if(Vector3.Distance(startVec,transform.position) < area ){
		     		findVec = Vector3.zero;
				}
				else
				{
					findVec = transform.position;
					findCount = -1;
				}
			}
		}    		
	}
	
	void FixedUpdated(GameObject e){
		if(target != null)
		{
			switch(state)
			{
			   case 0:
				Move();
				break;
			   case 1:
				DirectMove();
				break;
			}
		}
		
	}
	
	void Move()
	{
		if(bullet != null && bullet.isMove)
		{
			try
			{		
				//第一次移动的时候初始化startVec
				if(startVec == Vector3.zero)
				{
					startVec = transform.position;
				}
	
				// Only Player and Enemy bullets advance or switch phase; the speed gain and
				// turning below apply to any type.
				if(bullet.bulletType == CustemType.RoleType.Player)
				{
					transform.position += transform.up.normalized * moveSpeed * Time.deltaTime;
				}
				else if(bullet.bulletType == CustemType.RoleType.Enemy)
				{
					transform.position += transform.up.normalized * moveSpeed * Time.deltaTime;
				}
				
				// Speed grows by 4 per second and is capped at maxSpeed; at dt 0.02 a speed of 2
				// becomes 2.08.
				moveSpeed = moveSpeed + Time.deltaTime *4  > maxSpeed ? maxSpeed:moveSpeed + Time.deltaTime *4 ;
				
				Vector3 nowPos = Vector3.zero;
								
				nowPos = target.transform.position - transform.position;
	
				
				// The turn per call is limited to moveSpeed*dt radians, so faster bullets turn
				// tighter; the phase switch needs less than 2.5 degrees of error.
				transform.up = Vector3.RotateTowards(transform.up, nowPos,moveSpeed*Time.deltaTime ,moveSpeed*Time.deltaTime);

				if(bullet.bulletType == CustemType.RoleType.Player)
				{
					if(Vector3.Angle(transform.up,target.transform.position - transform.position) < 2.5f)
					{
						state = 1;
					}
				}else if(bullet.bulletType == CustemType.RoleType.Enemy )
				{
					if(Vector3.Angle(transform.up,target.transform.position - transform.position) < 2.5f)
					{
						state = 1;
					}
				}
	
			}catch(System.Exception e){
				Debug.LogWarning("Exception : "+e.StackTrace);
			}
			
		}else{
			bullet = GetComponent<Bullet>();
		}
				
	}
	
	void DirectMove(){
		if(bullet != null && bullet.isMove)
		{
			// The Lerp fraction is speed over distance times dt, so each step covers about
			// moveSpeed*dt units: speed 5, distance 10 and dt 0.02 give t 0.01 and a 0.1-unit
			// step. Lerp clamps t, so a step never passes the target.
			float tempTime = moveSpeed / Vector3.Distance(target.transform.position,transform.position) *Time.deltaTime;
			moveSpeed = moveSpeed + Time.deltaTime *4  > maxSpeed ? maxSpeed:moveSpeed + Time.deltaTime *4 ;
      		transform.position = Vector3.Lerp(transform.position ,target.transform.position,tempTime);
			//改变方向
        	transform.up = Vector3.RotateTowards(transform.up,target.transform.position - transform.position,2 * Time.deltaTime,4 *Time.deltaTime);
			// Expires a retargeted bullet once it has flown area beyond findVec; targetPos is the
			// target position captured in Init.
			if(findCount == -1 && findVec!= Vector3.zero && Vector3.Distance(transform.position,findVec) >= area && transform.position != targetPos)
			{		
				//攻击无效 飞到找到目标时候位置与现在相隔距离
				bullet.LoseEfficacy();
				DestroyMySelf();
			}
		}
   	}

	//找寻一个新的目标
	void FindTarget()
	{
		//找到第一个与目标最近的人
		float tempDistance = 0;
		int listIndex = 0;
		if(bullet.bulletType==CustemType.RoleType.Player){

			// With no ships left, the component is removed and the bullet fails at its current
			// position.
			if(WholeControl.Instance.eshipLists.Count == 0){
			DestroyMySelf();
			bullet.LoseEfficacy();
			return;
			}

	     	// The nearest ship wins, and the strict comparison keeps the earlier index on ties.
	     	for(int i=0 ; i<WholeControl.Instance.eshipLists.Count; i++){
              float distance = Vector3.Distance(transform.position,WholeControl.Instance.eshipLists[i].transform.position);
			  if(i == 0){
			    tempDistance = distance;
				listIndex = 0;
              }else if(tempDistance > distance){
				 tempDistance = distance;
				 listIndex = i;
			  }
			}
			target = WholeControl.Instance.eshipLists[listIndex];
		}else if(bullet.bulletType == CustemType.RoleType.Enemy){

			if(WholeControl.Instance.pshipLists.Count == 0){
				DestroyMySelf();
				bullet.LoseEfficacy();
				return;
			}

			for(int i=0 ; i<WholeControl.Instance.pshipLists.Count; i++){
				float distance = Vector3.Distance(transform.position,WholeControl.Instance.pshipLists[i].transform.position);
				if(i == 0){
					tempDistance = distance;
					listIndex = 0;
				}else if(tempDistance > distance){
					tempDistance = distance;
					listIndex = i;
				}
			}
			target = WholeControl.Instance.pshipLists[listIndex];
		}
 		
		bullet.target = target ;
		//重头调整速度
		moveSpeed = moveSpeed - 2 > 1? moveSpeed - 2 : 1;
		if(state == 1){
			state = 0;
		}		
	}
	
	void DestroyMySelf()
	{
		target = null;
		ShipControl.HandleUpdate -= new ShipControl.Handle(FixedUpdated);
		Destroy(this);
	}

	void OnDisable()
	{
		// Keeps a disabled or pooled bullet from receiving movement ticks.
		ShipControl.HandleUpdate -= new ShipControl.Handle(FixedUpdated);
	}
}
