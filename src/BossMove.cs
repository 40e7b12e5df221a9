/*
 * Drives one boss ship from setup to death. Init loads its stats from the boss data, builds its
 * sprite, health bar and attached effect, registers it with the mini map and the enemy list, and
 * hooks FixedUpdated onto the shared ShipControl.HandleUpdate tick. Each tick runs either the
 * chase-and-shoot routine (state 0) or the spiral toward a point set by ChangeRotateToPoint (state
 * 1). DecreaseBlood only clears isAlive when health reaches zero, and the next tick then calls
 * Died, which unhooks the tick, pays the reward and destroys the object.
 */
using System.Xml.Serialization;
using Newtonsoft.Json;
using LitJson;
using UnityEngine;

public class BossMove : MonoBehaviour
{
	/// <summary>
	/// Starts at 0.1 and grows by 2 per second in Move, capped at maxMoveSpeed.
	/// </summary>
	private float moveSpeed = 0.1f;
	public float maxMoveSpeed;
	public bool isMove;
	public bool isShoot;
	public tk2dSprite shipSprite;
	public tk2dSprite bloodSprite;
	private float t;
	public GameObject currEnemy;
	private GameObject colliderPlayer;
	public BossInfo bi;
	public bool isAlive;
	public float blood;
	private Vector3 targetVector;
	private Vector2 xCrrect=Vector2.zero;
	private bool isHit;
	private float deltaTime;
	private float intervalTime;
	private float bossArealength;
	private int state; // 0:Move 1:RotateToPointMove
	public float lengthPar=1;
	private bool isInvincible;
	private GameObject weiyanObj;
	private float maxBlood;
	
	void Start ()
	{	
		deltaTime=0;
	}
	
	
	/// <summary>
	/// Must run before any tick, because it sets bi and state. The FixedUpdated handler it adds is
	/// removed only in Died or OnDisable.
	/// </summary>
	public void Init(BossInfo tempbi)
	{
		tag = "Enemy";
		for(int i=0;i<transform.childCount;i++)
			transform.GetChild(i).tag = "Enemy";
		bi = tempbi;
		blood = (float)bi.blood;
		shipSprite.SetSprite(bi.name);
		shipSprite.Build();
		moveSpeed = 0.1f;
		maxMoveSpeed = (float)bi.moveSpeed;
		
		bloodSprite.transform.localPosition = new Vector3(0,1.44f,-1.1f);
		// The bar width is 1.5 times the health fraction, so it is 1.5 here and 0.75 at half
		// health.
		bloodSprite.scale = new Vector3(1.5f*blood/(float)bi.blood,bloodSprite.scale.y,bloodSprite.scale.z);
		bloodSprite.Build();
		
		// Keeps only the current z rotation, so the ship faces along its own 2D up axis.
		transform.up = Quaternion.Euler(0,0,transform.eulerAngles.z)*Vector3.up;
		MiniMap.instance.shiplists.Add(gameObject);
		shipSprite.transform.localEulerAngles = new Vector3(0,0,180);
		// Converts bi.area into game units. Move compares this distance to the target to decide
		// whether to stop and shoot.
		bossArealength = WholeControl.Instance.GetGameLength((float)bi.area);
		isMove = true;
		isAlive = true;
		currEnemy = null;
		gameObject.GetComponent<ShipState>().currEnemyType = CustemType.CurrEnemyType.no;
		WholeControl.Instance.EshipAdd(gameObject);
		state = 0;
		// The effect prefab is looked up by bi.name and parented to the ship, so destroying the
		// ship removes it too.
		weiyanObj =  (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/WeiYan/"+bi.name),Vector3.zero,Quaternion.identity);
		weiyanObj.transform.parent = transform;
		weiyanObj.transform.localPosition = new Vector3(0,0,1);
		weiyanObj.transform.localEulerAngles = new Vector3(0,0,180);
		ShipControl.HandleUpdate += FixedUpdated;
	}
	
	void Update ()
	{
		// Runs every frame that there is no live target, so isShoot stays false and currEnemyType
		// stays no until TriggleEnemy supplies one.
		if(currEnemy==null || !currEnemy.activeSelf)
		{
			TriggleEnemyExit();
		}
	}
	
	private void FixedUpdated(GameObject e)
	{
		// Death is applied one tick after health hits zero, from inside the tick, so the handler
		// is removed while the event is being processed.
		if(!isAlive){Died();return;}
		switch(state)
		{
		case 0:
			Move();
			break;
		case 1:
			RotateToPointMove();
			break;
		}
	}
	
	private void Move()
	{
		if(currEnemy!=null)
		{
			targetVector = currEnemy.transform.position;
			
			// Above y 76 the boss keeps closing in even while it shoots. t is moveSpeed divided by
			// the distance times the frame time, so each tick covers about moveSpeed times
			// deltaTime units: with speed 2, distance 10 and frame 0.02, t is 0.004 and the step
			// is 0.04 units. The speed ramp only takes effect on the next tick.
			if(isMove || transform.position.y > 76)
			{
				t = moveSpeed/(Vector3.Distance(transform.position, targetVector)) * Time.deltaTime;
				moveSpeed = (moveSpeed+Time.deltaTime*2 >= maxMoveSpeed ? maxMoveSpeed : moveSpeed+Time.deltaTime*2);
				transform.position = Vector3.Lerp(transform.position, targetVector, t);
			}
			Vector3 dirVector = targetVector-transform.position;//个体向量 
			// Inside range it stops moving and may shoot. It is marked cout when the target
			// carries BaseHQ and cin otherwise. Outside range StopShoot turns movement back on.
			if(Vector3.Distance(transform.position,targetVector) <= bossArealength)
			{
				isShoot = true;
				isMove=false;
				if(currEnemy.GetComponent<BaseHQ>())
					gameObject.GetComponent<ShipState>().currEnemyType = CustemType.CurrEnemyType.cout;
				else
					gameObject.GetComponent<ShipState>().currEnemyType = CustemType.CurrEnemyType.cin;
			}
			else{
				gameObject.GetComponent<ShipState>().currEnemyType = CustemType.CurrEnemyType.cout;
				StopShoot();
			}
			
			// A collision push keeps applying xCrrect each tick until the other ship is more than
			// 1.4 units away.
			if(colliderPlayer != null)
			{
				transform.position += new Vector3(xCrrect.x*Time.deltaTime,xCrrect.y*Time.deltaTime,0);//新寄存器(物理碰撞检测后 左右力系统) 
				if(Vector3.Distance(colliderPlayer.transform.position,transform.position)>1.4f)
					colliderPlayer = null;
			}
			// A hit knockback of magnitude 0.25 shrinks by 5% per tick, so it stops after 18 ticks
			// (0.25 × 0.95^18 ≈ 0.099).
			if(isHit)
			{
				transform.position += new Vector3(xCrrect.x*Time.deltaTime,xCrrect.y*Time.deltaTime,0);//新寄存器(物理碰撞检测后 左右力系统) 
				xCrrect = Vector2.Lerp(xCrrect,Vector2.zero,0.05f);
				// The knockback ends once it has decayed below 0.1, whatever its direction.
				if(xCrrect.magnitude < 0.1f)
					isHit=false;
			}
			
			if(currEnemy != null)
			{
				if(currEnemy.activeSelf)
					dirVector = currEnemy.transform.position - transform.position;
				else
					TriggleEnemyExit();
			}
			// up is set to point away from the target. With the sprite turned 180 degrees in Init,
			// the visible nose faces the target. The turn rate is at most 1 radian per second.
			if(tag=="Enemy")
			{
				dirVector = transform.position - targetVector;
				transform.up = Vector3.RotateTowards(transform.up,dirVector.normalized,1f*Time.deltaTime,3f*Time.deltaTime);
			}
			float angle=0f;
			if(tag=="Enemy")
				angle = Vector3.Angle(transform.up , transform.position-targetVector);
			
			// deltaTime holds the TotalTime of the last shot. A shot needs aim within 2.5 degrees,
			// range, and intervalTime elapsed since then.
			if(angle < 2.5f && isShoot && ShipControl.TotalTime-deltaTime>=intervalTime)
			{
				Shoot();
			}
		}
	}
	
	
	
	/// <summary>
	/// Each tick turns the offset from targetVector by 100 degrees per second and shrinks it to
	/// 98.5%. It dies within 0.5 units, so an offset of 5 takes about 153 ticks. Meanwhile the
	/// scale eases toward 0.1.
	/// </summary>
	private void RotateToPointMove()
	{
		Vector3 dirVector = transform.position - targetVector;
		dirVector = Quaternion.Euler(0,0,100* Time.deltaTime)*dirVector;
		lengthPar = Mathf.Lerp(lengthPar,0.1f,Time.deltaTime*0.2f);
		dirVector*=0.985f;
		transform.position = targetVector+dirVector;
		transform.localScale = new Vector3(lengthPar,lengthPar,1);
		transform.Rotate(new Vector3(0,0,200*Time.deltaTime));
		if(dirVector.magnitude<0.5f)
			Died();
	}
	
	/// <summary>
	/// Only the first call sets the point. Later calls are ignored once state is 1, and nothing
	/// shown here returns it to 0.
	/// </summary>
	public void ChangeRotateToPoint(Vector3 targetvec)
	{
		if(state!=1)
		{
			state=1;
			targetVector = targetvec;
		}
	}
	
	/// <summary>
	/// The shot interval comes from bi.shootSpeed and is compared against ShipControl.TotalTime.
	/// </summary>
	public void TriggleEnemy(GameObject enemy){
		currEnemy = enemy;
		gameObject.GetComponent<ShipState>().currEnemyType = CustemType.CurrEnemyType.has;
		StartShoot((float)bi.shootSpeed);
	}
	
	public void TriggleEnemyExit()
	{
		StopShoot();
		isMove=true;
		currEnemy = null;
		gameObject.GetComponent<ShipState>().currEnemyType = CustemType.CurrEnemyType.no;
	}
	
	
	//  物理碰撞检测后 左右力系统  开始
	public void CrrectxValue(GameObject obj)
	{
		Vector2 push;
		Vector3 dir = (transform.position-obj.transform.position).normalized*0.5f;
		push = new Vector2(dir.x,dir.y);
		colliderPlayer = obj;
		xCrrect = push;
	}
	
	/// <summary>
	/// Ignores exits from any object other than the one that set the current push.
	/// </summary>
	public void CrrectxValueExit(GameObject obj)
	{
		if(obj==colliderPlayer)
		{
			colliderPlayer = null;
			xCrrect = Vector2.zero;
		}
	}
	//  物理碰撞检测后 左右力系统  结束
	
	
	private void StartShoot(float invertal)
	{
		intervalTime = invertal;
	}
	
	private void StopShoot()
	{
		isShoot = false;
		isMove = true;
	}
	
	/// <summary>
	/// The bullet is built from the weapon mode at bi.weapon, with bi.power, bi.count and bi.area.
	/// Recording TotalTime restarts the interval check.
	/// </summary>
	private void Shoot()
	{
		if(currEnemy==null || !gameObject.activeSelf || !currEnemy.gameObject.activeSelf)
		{
			TriggleEnemyExit();
			return;
		}
		if(gameObject.tag=="Enemy")
		{
			WeaponModeInfo wminfo = WholeControl.Instance.weaponmodeData.allWeaponModeInfo[bi.weapon];
			WholeControl.Instance.bc.InitBullet(gameObject,wminfo,currEnemy,CustemType.RoleType.Enemy,(float)bi.power,bi.count,(float)bi.area);
		}
		deltaTime = ShipControl.TotalTime;
	}
	
	/// <summary>
	/// Order matters here. The reward and DieEffect read transform.position and bi before bi is
	/// cleared and the object is destroyed.
	/// </summary>
	private void Died(){
		WholeControl.Instance.soundControl.PlaySound(7);
		Destroy(weiyanObj);
		TriggleEnemyExit();
		isAlive = false;
		ShipControl.HandleUpdate -= FixedUpdated;
		WholeControl.Instance.EshipRemove(gameObject);
		UIMainScripts.Instance.AddRockValue(transform.position,bi.reward,bi.rewardDiamond);
		WholeControl.Instance.grc.enemyCount++;
		WholeControl.Instance.grc.bossCount++;
		DieEffect();
		bi = null;
		Destroy(gameObject);
	}
	
	private void DieEffect()
	{
		WholeControl.Instance.InstantiateOther("Prefabs/NpcBomb/zhanjibaozha1",transform.position);
	}
	
	public void ChangeInvincible(bool isbool){
		isInvincible = isbool;
	}
	
	/// <summary>
	/// Unhooks the static tick so a disabled boss is no longer driven by it.
	/// </summary>
	void OnDisable(){
		ShipControl.HandleUpdate -= FixedUpdated;
	}
	
	/// <summary>
	/// Damage is the incoming value minus bi.defense, floored at 0, and health is floored at 0. For
	/// example 30 against defense 10 takes blood from 100 to 80, and the bar to 1.2. The knockback
	/// runs along transform.up, which points away from the target.
	/// </summary>
	public void DecreaseBlood(float Invalue)
	{
		if(!isAlive)
			return ;
		isHit = true;
		Vector3 dirVector = transform.up.normalized;
		float damage =0;
		if(tag=="Enemy")
		{
			damage = Invalue - (float)bi.defense;
			xCrrect = new Vector2(dirVector.x* 0.25f,dirVector.y*0.25f)*1;
		}
		if(damage <= 0)
			damage = 0;
		blood -= damage;
		blood = (blood>=0 ? blood : 0); 
		if(tag=="Enemy")
			bloodSprite.scale = new Vector3(1.5f*blood/(float)bi.blood,bloodSprite.scale.y,bloodSprite.scale.z);
		bloodSprite.Build();
		
		if(blood==0)
		{
			isAlive = false;
		}
	}
}
