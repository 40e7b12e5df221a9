/*
 * Drives one pooled ship, player or enemy, from setup to death. Init configures either side from
 * its info record, registers the ship with the minimap and its side's list, and subscribes
 * FixedUpdated to ShipControl.HandleUpdate. That handler runs Move, which chases and shoots the
 * target given by TriggleEnemy, or RotateToPointMove, which spirals the ship into a point.
 * DecreaseBlood lowers health. Died unregisters the ship, pays enemy rewards and returns it to
 * ShipPool.
 */
using UnityEngine;
using System.Collections.Generic;
public class ShipMove : MonoBehaviour
{
	/// <summary>
	/// Current speed: it starts at 0.1, and Move raises it by 2 per second up to maxMoveSpeed.
	/// </summary>
	private float moveSpeed=0.10f;
	public float maxMoveSpeed;
	public bool isMove,isShoot;
	public tk2dSprite shipSprite;
	public tk2dSprite bloodSprite;
	private float t;
	public GameObject currEnemy;
	/// <summary>
	/// Push velocity in units per second, set by collisions and hits and added to the position in
	/// Move.
	/// </summary>
	Vector2 xCrrect=Vector2.zero;
	GameObject colliderPlayer;
	public PlayerInfo pi;
	public EnemyInfo ei;
	public bool isAlive;
	public float blood;
	public Vector3 targetVector;
	bool isHit=false;
	/// <summary>
	/// Holds the ShipControl.TotalTime of the last shot, not a frame delta; Move compares the gap
	/// against intervalTime.
	/// </summary>
	float deltaTime=0;
	float intervalTime;
	public float shipArealength;
	float angle;
	int state=0;
	bool isInvincible=false;
	float currTime;
	float invincibleTime=0;
	public Vector3 rotationCenter;
	GameObject weiyanObj;
	public float lengthPar=1;
	public float rotateTime=0;
	float maxBlood;
	/// <summary>
	/// Sources currently making the ship invincible; isInvincible stays true until all of them are
	/// removed.
	/// </summary>
	List<GameObject> invincibleList=new List<GameObject>();
	// Use this for initialization
	void Start ()
	{
		
	}
	//玩家建造者
	public void Init(PlayerInfo temppi)
	{
		deltaTime=0;
		tag="Player";
		for(int i=0;i<transform.childCount;i++)
		{
			transform.GetChild(i).tag="Player";
		}
		pi=temppi;
		blood=(float)pi.blood;
		shipSprite.SetSprite(pi.pictureName);
		shipSprite.Build();
		moveSpeed=0.1f;
		maxMoveSpeed=(float)pi.moveSpeed;
		bloodSprite.transform.localPosition=new Vector3(0,-1.44f,-1.1f);
		bloodSprite.scale=new Vector3(blood/(float)pi.blood,bloodSprite.scale.y,bloodSprite.scale.z);
		bloodSprite.color=Color.green;
		bloodSprite.Build();
		transform.up=transform.eulerAngles;
		MiniMap.instance.shiplists.Add(this.gameObject);
		shipSprite.transform.localEulerAngles=new Vector3(0,0,0);
		shipArealength=WholeControl.Instance.GetGameLength((float)pi.attackArea);
		isMove=true;
		isAlive=true;
		currEnemy=null;
		gameObject.GetComponent<ShipState>().currEnemyType=CustemType.CurrEnemyType.no;
		WholeControl.Instance.pshipLists.Add(this.gameObject);
		state=0;
		isHit=false;
		colliderPlayer=null;
		lengthPar=1;
		if(weiyanObj!=null)
			Destroy(weiyanObj);
		// Any trail left from an earlier use of this pooled object is destroyed before a trail
		// prefab matching the sprite name is attached.
		weiyanObj=(GameObject)Instantiate(Resources.Load("Prefabs/WeiYan/"+pi.pictureName),Vector3.zero,Quaternion.identity);
		weiyanObj.transform.parent=transform;
		weiyanObj.transform.localPosition=Vector3.zero;
		invincibleList.Clear();
		ShipControl.HandleUpdate+=FixedUpdated;
	}
	//敌人建造者
	public void Init(EnemyInfo tempei)
	{
		deltaTime=0;
		tag="Enemy";
		for(int i=0;i<transform.childCount;i++)
		{
			transform.GetChild(i).tag="Enemy";
		}
		ei=tempei;
		blood=(float)ei.blood;
		shipSprite.SetSprite(ei.pictureName);
		shipSprite.Build();
		moveSpeed=0.1f;
		maxMoveSpeed=(float)ei.moveSpeed;
		bloodSprite.transform.localPosition=new Vector3(0,1.44f,-1.1f);
		bloodSprite.scale=new Vector3(blood/(float)ei.blood,bloodSprite.scale.y,bloodSprite.scale.z);
		bloodSprite.color=new Color32(255, 90, 0, 255);
		bloodSprite.Build();
		transform.up=transform.eulerAngles;
		MiniMap.instance.shiplists.Add(this.gameObject);
		// The enemy sprite and trail are turned 180 degrees relative to the transform, which is
		// why Move aims an enemy's up away from its target.
		shipSprite.transform.localEulerAngles=new Vector3(0,0,180);
		shipArealength=WholeControl.Instance.GetGameLength((float)ei.attackArea);
		isMove=true;
		isAlive=true;
		currEnemy=null;
		gameObject.GetComponent<ShipState>().currEnemyType=CustemType.CurrEnemyType.no;
		WholeControl.Instance.EshipAdd(this.gameObject);
		state=0;
		isHit=false;
		colliderPlayer=null;
		lengthPar=1;
		if(weiyanObj!=null)
			Destroy(weiyanObj);
		weiyanObj=(GameObject)Instantiate(Resources.Load("Prefabs/WeiYan/"+ei.pictureName),Vector3.zero,Quaternion.identity);
		weiyanObj.transform.parent=transform;
		weiyanObj.transform.localPosition=Vector3.zero;
		weiyanObj.transform.localEulerAngles=new Vector3(0,0,180);
		invincibleList.Clear();
		ShipControl.HandleUpdate+=FixedUpdated;
	}
	
	/// <summary>
	/// Runs on each ShipControl.HandleUpdate. A ship whose health reached zero in DecreaseBlood is
	/// handled by Died here, and Died also unsubscribes this handler.
	/// </summary>
	void FixedUpdated(GameObject e)
	{
		if(isAlive)
		{
			switch(state)
			{
			case 0:
				Move();
				break;
			case 1:
				RotateToPointMove();
				break;
			}
		}else
		{
			Died();
			return;
		}
	}
	// Update is called once per frame
	void Update ()
	{
		// Checked every frame: a lost or deactivated target is cleared, and movement resumes
		// through TriggleEnemyExit.
		if(currEnemy==null||!currEnemy.activeSelf)
		{
			TriggleEnemyExit();
		}
	
	}
	void Move()
	{
		if(currEnemy!=null)
		{
			targetVector=currEnemy.transform.position;
			float dis=Vector3.Distance(transform.position,targetVector);
			if(isMove)
			{
				// A Lerp fraction of (moveSpeed/dis)*deltaTime covers moveSpeed*deltaTime units at
				// any distance. At speed 2, distance 10 and 0.02 s, the fraction is 0.004, which
				// is 0.04 units.
				t=(moveSpeed/dis)*Time.deltaTime;
				moveSpeed=moveSpeed+Time.deltaTime*2>=maxMoveSpeed?maxMoveSpeed:moveSpeed+Time.deltaTime*2;
				transform.position=Vector3.Lerp(transform.position,targetVector,t);
			}
			// Inside attack range the ship stops and may fire. currEnemyType becomes cout when the
			// target has a BaseHQ and cin otherwise. Out of range it is set to cout and movement
			// resumes.
			if(dis<=shipArealength)
			{
				isShoot=true;
				isMove=false;
				if(currEnemy.GetComponent<BaseHQ>())
				{
					gameObject.GetComponent<ShipState>().currEnemyType=CustemType.CurrEnemyType.cout;
				}else
				{
					gameObject.GetComponent<ShipState>().currEnemyType=CustemType.CurrEnemyType.cin;
				}
			}else
			{
				gameObject.GetComponent<ShipState>().currEnemyType=CustemType.CurrEnemyType.cout;
				StopShoot();
			}
			if(colliderPlayer!=null)
			{
				// The collision push keeps applying until the other ship is more than 1.4 units
				// away or CrrectxValueExit clears it.
				transform.position+=new Vector3(xCrrect.x*Time.deltaTime,xCrrect.y*Time.deltaTime,0);
				if(Vector3.Distance(colliderPlayer.transform.position,transform.position)>1.4f)
				{
					colliderPlayer=null;
				}
			}
			// Hit knockback is skipped while the low quality pool is in use. Otherwise it decays
			// 5% per frame and ends once its x part is below 0.1, which a negative x already is.
			if(isHit&&!LowQulityPool.Instance.isUserPool)
			{
				transform.position+=new Vector3(xCrrect.x*Time.deltaTime,xCrrect.y*Time.deltaTime,0);
				xCrrect=Vector2.Lerp(xCrrect,Vector2.zero,0.05f);
				if(xCrrect.x<0.1f)
				{
					isHit=false;
				}
			}
			
			Vector3 dir=targetVector-transform.position;
			if(tag=="Player")
			{
				// A player ship below y 6 keeps moving even in range; an enemy does the same above
				// the enemy HQ's y minus one.
				if(transform.position.y<6)
				{
					isMove=true;
				}
				// The turn is limited to 1 radian per second, so firing waits until up is within
				// 2.5 degrees of the target direction.
				transform.up=Vector3.RotateTowards (transform.up,dir.normalized,1.0f*Time.deltaTime, 3f * Time.deltaTime);
				
				angle=Vector3.Angle(transform.up,targetVector-transform.position);
			}else if(tag=="Enemy")
			{
				if(transform.position.y>WholeControl.Instance.EnemyHQ.transform.position.y-1f)
				{
					isMove=true;
				}
				dir=transform.position-targetVector;
				transform.up=Vector3.RotateTowards (transform.up,dir.normalized,1.0f*Time.deltaTime, 3f * Time.deltaTime);
				angle=Vector3.Angle(transform.up,transform.position-targetVector);
			}
			// Fires only when aimed within 2.5 degrees, in range, and at least intervalTime after
			// the last shot.
			if(angle<2.5f &&isShoot&&ShipControl.TotalTime-deltaTime>=intervalTime)
			{
				Shoot();
			}
		}
		
	}
	
	void RotateToPointMove()
	{
		// Each frame the offset from the centre turns 100 degrees per second and shrinks by 1.5%.
		// Scale eases toward 0.1 and the ship spins 400 degrees per second, giving an inward
		// spiral that ends in Died after 1.5 s.
		Vector3 dirVector=transform.position-rotationCenter;
		dirVector=Quaternion.Euler(0,0,100*Time.deltaTime)*dirVector;
		lengthPar=Mathf.Lerp(lengthPar,0.1f,Time.deltaTime*0.2f);
		dirVector*=0.985f;
		transform.position=rotationCenter+dirVector;
		transform.localScale=new Vector3(lengthPar,lengthPar,1);
		transform.Rotate(new Vector3(0,0,400*Time.deltaTime));
		if(ShipControl.TotalTime-rotateTime>1.5f)
		{
			Died();
		}

	}
	
	public void ChangeRotateToPoint(Vector3 targetvec)
	{
		// Only the first call counts; later calls during the spiral keep the original centre and
		// start time.
		if(state!=1)
		{
			rotateTime=ShipControl.TotalTime;
			rotationCenter=targetvec;
			state=1;
		}
	}
	public void TriggleEnemy(GameObject enemy)
	{
		currEnemy=enemy;
		gameObject.GetComponent<ShipState>().currEnemyType=CustemType.CurrEnemyType.has;
		if(tag=="Player")
		{
			StartShoot((float)pi.shootSpeed);
		}else if(tag=="Enemy")
		{
			StartShoot((float)ei.shootSpeed);
		}
		
	}
	public void TriggleEnemyExit()
	{
		StopShoot();
		currEnemy=null;
		gameObject.GetComponent<ShipState>().currEnemyType=CustemType.CurrEnemyType.no;
	}
	public void CrrectxValue(GameObject obj)
	{
		Vector2 push;
		// Pushes this ship away from obj at 0.6 units per second; only that same obj can cancel
		// the push through CrrectxValueExit.
		Vector3 dir=(transform.position-obj.transform.position).normalized*0.6f;
		push=new Vector2(dir.x,dir.y);
		colliderPlayer=obj;
		xCrrect=push;
	}
	public void CrrectxValueExit(GameObject obj)
	{
		if(obj==colliderPlayer)
		{
			colliderPlayer=null;
			xCrrect=Vector2.zero;
		}
	}
	void StartShoot(float invertal)
	{
		intervalTime=invertal;
	}
	void StopShoot()
	{
		isShoot=false;
		isMove=true;
	}
	void Shoot()
	{
		if(currEnemy==null||!gameObject.activeSelf||!currEnemy.gameObject.activeSelf)
		{
			TriggleEnemyExit();
			return;
		}
		if(gameObject.tag=="Enemy")
		{
			WeaponModeInfo wmInfo=WholeControl.Instance.weaponmodeData.allWeaponModeInfo[ei.weapon];
			WholeControl.Instance.bc.InitBullet(gameObject,wmInfo,currEnemy,CustemType.RoleType.Enemy,(float)ei.power,ei.wCount,(float)ei.attackArea);
			
		}else if(gameObject.tag=="Player")
		{
			WeaponModeInfo wmInfo=WholeControl.Instance.weaponmodeData.allWeaponModeInfo[pi.weapon];
			WholeControl.Instance.bc.InitBullet(gameObject,wmInfo,currEnemy,CustemType.RoleType.Player,(float)pi.power,pi.wCount,(float)pi.attackArea);
			
			
		}
		deltaTime=ShipControl.TotalTime;
	}
	
	void Died()
	{
		WholeControl.Instance.soundControl.PlaySound(7);
		Destroy(weiyanObj);
		TriggleEnemyExit();
		isAlive=false;
		ShipControl.HandleUpdate-=FixedUpdated;
		if(tag=="Player")
		{
			WholeControl.Instance.grc.playerCount++;
			WholeControl.Instance.pshipLists.Remove(gameObject);
		}else if(tag=="Enemy")
		{
			UIMainScripts.Instance.AddRockValue(transform.position,ei.reward,ei.rewardDiamond);
			WholeControl.Instance.grc.enemyCount++;
			WholeControl.Instance.EshipRemove(gameObject);
		}
		// Order matters: DieEffect reads pi.id or ei.id, and the reward above reads ei, so both
		// run before pi and ei are cleared.
		DieEffect();
		pi=null;
		ei=null;
		// AcceptShip despawns the object and restores its scale to one, undoing the spiral's
		// shrink.
		WholeControl.Instance.shipPool.AcceptShip(gameObject);
	}
	
	void OnDisable()
	{
		ShipControl.HandleUpdate-=FixedUpdated;
	}
	
	public void ChangeInvincibleTrue(GameObject gobj)
	{
		isInvincible=true;
		if(!invincibleList.Contains(gobj))
		invincibleList.Add(gobj);
	}
	
	public void ChangeInvincibleFalse(GameObject gobj)
	{
		// Unknown sources are ignored, and invincibility ends only when the last listed source
		// leaves.
		if(invincibleList.Contains(gobj))
		{
			invincibleList.Remove(gobj);
			if(invincibleList.Count==0)
			{
				isInvincible=false;
			}
		}
	}
	void InvincibleCaculate()
	{
		
	}
	
	void DieEffect()
	{
		if(tag=="Player")
		{
			// The explosion prefab is chosen by id: for players, ids 0 and 3 use the first prefab,
			// 4 and 5 the second, and any other id the third.
			if(pi.id==0||pi.id==3)
			{
				WholeControl.Instance.InstantiateOther("Prefabs/NpcBomb/zhanjibaozha1",transform.position);
			}else if(pi.id==4||pi.id==5)
			{
				WholeControl.Instance.InstantiateOther("Prefabs/NpcBomb/zhanjibaozha2",transform.position);
			}else
			{
				WholeControl.Instance.InstantiateOther("Prefabs/NpcBomb/zhanjibaozha3",transform.position);
			}
		}else if(tag=="Enemy")
		{
			if(ei.id==0||ei.id==2||ei.id==3)
			{
				WholeControl.Instance.InstantiateOther("Prefabs/NpcBomb/zhanjibaozha1",transform.position);
			}else if(ei.id==1||ei.id==5||ei.id==6||ei.id==9)
			{
				WholeControl.Instance.InstantiateOther("Prefabs/NpcBomb/zhanjibaozha2",transform.position);
			}else
			{
				WholeControl.Instance.InstantiateOther("Prefabs/NpcBomb/zhanjibaozha3",transform.position);
			}
		}
	}
	public void DecreaseBlood(float Invalue)
	{
		if(!isInvincible&&isAlive)
		{
			isHit=true;
			Vector3 dirVector=transform.up.normalized;
			float damage=0;
			if(tag=="Player")
			{
				damage=Invalue-(float)pi.defence;
				// Knockback of 0.25 units per second opposes the player's up and follows the
				// enemy's up. Because an enemy's up points away from its target, both sides are
				// pushed away from their target.
				xCrrect=new Vector2(dirVector.x*0.25f,dirVector.y*0.25f)*-1;
			}else if(tag=="Enemy")
			{
				damage=Invalue-(float)ei.defense;
				xCrrect=new Vector2(dirVector.x*0.25f,dirVector.y*0.25f)*1;
			}
			// Damage is Invalue minus defence, floored at zero, and health is floored at zero.
			// With Invalue 30, defence 10 and health 100 of 100, the bar scale becomes 80/100 =
			// 0.8.
			if(damage<=0)
				damage=0;
			blood-=damage;
			blood=blood>=0?blood:0;
			if(tag=="Player")
				bloodSprite.scale=new Vector3(blood/(float)pi.blood,bloodSprite.scale.y,bloodSprite.scale.z);
			if(tag=="Enemy")
				bloodSprite.scale=new Vector3(blood/(float)ei.blood,bloodSprite.scale.y,bloodSprite.scale.z);
			bloodSprite.Build();
			if(blood==0)
			{
				// This only marks the ship dead; the next FixedUpdated call runs Died.
				isAlive=false;
			}
				
		}
	}
}
