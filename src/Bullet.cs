/*
 * Carries a projectile's launch data, places it and enables its trails either after a delay or at
 * once, and resolves how it ends. Each AttackSuccess overload sends DecreaseBlood with power to
 * one or more targets, with or without a hit effect. Died then plays the death sound and returns
 * the object to one of two pools. The relateNum field of WeaponInfo holds comma-separated sound
 * ids: the first is played at launch and the second at death.
 */
using UnityEngine;
using System.Collections.Generic; 

//小球类 需要小心与防卫塔不同的地方
public class Bullet : MonoBehaviour {
	public GameObject parent ;
	public GameObject target;
	public WeaponInfo wi ;
	public bool isMove;
	public float power;
	public Vector3 startPos;
	public Quaternion startRotation;
	public  CustemType.RoleType bulletType = CustemType.RoleType.other;//  0 我方船的大炮 1 防御塔大炮 ２　敌方发射的子弹　３　boss发射的子弹
	
	void Start () {
		
	}
	
	//设置目标位置即时生成
	public bool Init(GameObject parent ,CustemType.RoleType type,GameObject target,float power,float waitTime,Vector3 startpos,Quaternion startrotation,WeaponInfo wi){
		this.parent = parent;
		this.bulletType = type;
		this.target = target;
		this.power = power;
		this.startPos = startpos;
		this.startRotation = startrotation;
		this.isMove = false;
  		this.wi = wi;

		Invoke("StartMove",waitTime);

			transform.localScale *= (float)wi.scale;//按比例改变子弹的大小

		return true;
	}
	
	
	/// <summary>
	/// Immediate launch: places the bullet, enables its trails and plays the launch sound in one
	/// call.
	/// </summary>
	public bool Init(GameObject parent ,CustemType.RoleType type,GameObject target,float power,Vector3 startpos,Quaternion startrotation,WeaponInfo wi){
		this.parent = parent;
		this.bulletType = type;
		this.target = target;
		this.power = power;
		this.startPos = startpos;
		this.startRotation = startrotation;
		this.isMove = false;
  		this.wi = wi;
		transform.position = startPos;
		transform.rotation = startRotation;
		if(wi.trailName != string.Empty){
			// When the weapon names a trail, every child holding a TrailRenderer is switched on.
			for (int i =0 ; i< transform.childCount ; i++){
				TrailRenderer trail = transform.GetChild(i).GetComponent<TrailRenderer>();
				if(trail){
					trail.gameObject.SetActive(true);
				}
			}
		
		}

		isMove = true;
		// With relateNum "3,7", sound 3 plays here and sound 7 plays on death.
		WholeControl.Instance.soundControl.PlaySound (int.Parse(this.wi.relateNum.Split (',') [0]));
		
		return true;
	}



	void StartMove(){
		transform.position = startPos;
		transform.rotation = startRotation;
		if(wi.trailName != string.Empty){
			for (int i =0 ; i< transform.childCount ; i++){
				TrailRenderer trail = transform.GetChild(i).GetComponent<TrailRenderer>();
				if(trail){
					trail.gameObject.SetActive(true);
				}
			}
			
		}
		WholeControl.Instance.soundControl.PlaySound (int.Parse(wi.relateNum.Split (',') [0]));
		isMove = true;
	}
	
	void Update () {	
	}
		
	//射击成功
	public void AttackSuccess(){
		SendMessageByTarget(target);
		Died();
	}

	/// <summary>
	/// Passes to the overload that sends damage without spawning a hit effect.
	/// </summary>
	public void AttackSuccess(bool isShow)
	{
		SendMessageByTarget(target ,isShow);
		Died();
	}
	
	public void AttackSuccess(GameObject tar)
	{
		SendMessageByTarget(tar);
		Died();
	
	}
	
	public void AttackSuccess(List<GameObject> targets)
	{
		foreach(GameObject t in targets){
			SendMessageByTarget(t);
		}
		Died();
	}

	/// <summary>
	/// A single hit effect at playFirst stands for the whole group; each target then takes damage
	/// without an effect of its own.
	/// </summary>
	public void AttackSuccess(List<GameObject> targets,Vector3 playFirst)
	{
		InitHitParticle(wi.hitParticaleName,playFirst);
		foreach(GameObject t in targets){
			SendMessageByTarget(t,true);
		}
		Died();
	}

	
	void SendMessageByTarget(GameObject temptarget){
		if(temptarget != null){
				// Homing bullets scatter their effect up to 0.4 units on x and y around the
				// target.
				if(GetComponent<BackToFrontMove>()){
					InitHitParticle(wi.hitParticaleName,temptarget.transform.position + new Vector3(Random.Range(-0.4f,0.4f),Random.Range(-0.4f,0.4f),0));
				}
				else
				{
					InitHitParticle(wi.hitParticaleName,temptarget.transform.position);
				}
				// DontRequireReceiver lets targets without a DecreaseBlood handler ignore the hit.
				temptarget.SendMessage("DecreaseBlood",power,SendMessageOptions.DontRequireReceiver);
			}
	}

	void SendMessageByTarget(GameObject temptarget,bool isPlayHit){
		if(temptarget != null){
			temptarget.SendMessage("DecreaseBlood",power,SendMessageOptions.DontRequireReceiver);
		}
	}

	//生成打击目标产生的特效
	public void InitHitParticle(string hitparticle,Vector3 pos){
		if(LowQulityPool.Instance.isUserPool)
		{
			string tempHit = string.Empty;//暂时用两张片
			// The pool offers two sprites, so every name other than xiaohuohua maps to dahuohua.
			if(hitparticle == "xiaohuohua"){
				tempHit = "xiaohuohua";
			}else{
				tempHit = "dahuohua";
			}
			GameObject go = LowQulityPool.Instance.Spawn(tempHit).gameObject;
			// Effects sit at z -7 whichever path creates them.
			go.transform.position = new Vector3(pos.x,pos.y,-7);
			go.SendMessage("Play");

		}
		else
		{
			// Loads Prefabs/HitParticles/<name> from Resources and parents it under the object
			// named ParticleArray.
			GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/HitParticles/"+ hitparticle) as GameObject ,pos,Quaternion.identity);
			go.transform.parent = GameObject.Find("ParticleArray").transform;
			go.transform.position = new Vector3(pos.x,pos.y,-7);
		}

	}

	//失效
	public void LoseEfficacy(){
		InitHitParticle(wi.hitParticaleName,transform.position);
		Died();
	}
	
	void Died(){

		// A death sound id of zero or below means silence.
		int deathSound = int.Parse(wi.relateNum.Split (',') [1]);
		if(deathSound > 0){
			WholeControl.Instance.soundControl.PlaySound (deathSound);
		}
		target = null;
		// Objects with a tk2dSpriteAnimator go back to LowQulityPool, and all others go to the
		// bullet pool.
		if(GetComponent<tk2dSpriteAnimator>()){
			LowQulityPool.Instance.Despawn(gameObject.transform);
		}else{
			WholeControl.Instance.bulletPool.AcceptBullet(gameObject);
		}
	}
}
