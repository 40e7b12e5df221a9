/*
 * Spawns enemy waves on a timer once Starts hooks CheckTime onto ShipControl.HandleUpdate. After
 * each wait runs out, CheckInitalize checks the level's ship cap, draws the next random wait, and
 * launches a coroutine that places the wave's ships. Alongside the first wave it also creates the
 * level's boss. Stop and Play pause the timer, and Clear resets everything and destroys the boss.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class EnemyControl : MonoBehaviour {
	public bool isStart;
	public float currTime;
	public float waitTime;
	private bool isSetupTick;
	private BossInfo bi;
	private GameObject boss;
	
	/// <summary>
	/// Set in OnEnable and cleared in OnDisable, so it is null while this component is disabled.
	/// </summary>
	public static EnemyControl Instance = null;
	void OnEnable() {
		Instance = this;
	}
	void OnDisable() {
		Instance = null;
		ShipControl.HandleUpdate -= FixdUpdate;
	}
	
	void Start () {
	}
	private void FixdUpdate(GameObject e)
	{
		CheckTime();
	}
	
	public void Starts()//开始计时
	{
		// The first tick, 3 seconds after start or after the cap was hit, only draws a random wait
		// and spawns nothing.
		waitTime = 3;
		isSetupTick = true;
		ShipControl.HandleUpdate += FixdUpdate;
		isStart = true;
		// Only a bossId of 0 or more loads boss data. Otherwise bi is not set here.
		if(WholeControl.Instance.currLi.bossId > -1)
			bi = WholeControl.Instance.bossData.allBossInfo[WholeControl.Instance.currLi.bossId];
	}
	
	
	/// <summary>
	/// The tick stays hooked, but CheckTime returns early, so currTime is frozen until Play.
	/// </summary>
	public void Stop()
	{
		isStart = false;
	}
	
	public void Play()
	{
		isStart = true;
	}
	
	/// <summary>
	/// Puts the timer back to its state before Starts. Starts must be called again to re-hook the
	/// tick.
	/// </summary>
	public void Clear()
	{
		isStart = false;
		ShipControl.HandleUpdate -= FixdUpdate;
		currTime = 0f;
		waitTime = 3;
		isSetupTick = true;
		bi=null;
		if(boss!=null)Destroy(boss);
	}
	
	#region Init
	
	void CheckTime()
	{
		if(!isStart)return;
		currTime += Time.deltaTime;
		if(currTime>=waitTime)
		{
			CheckInitalize();
		}
	}
	
	void CheckInitalize()
	{
		LevelInfo li = WholeControl.Instance.currLi;
		// At the ship cap the timer resets to 3 seconds and the setup tick, so the next wave needs
		// one skipped tick plus a fresh random wait.
		if(WholeControl.Instance.eshipCount >= li.npcMaxCount){currTime = 0;waitTime = 3;isSetupTick = true; return;}
		waitTime = Random.Range(li.npcRefreshTime[0],li.npcRefreshTime[1]+1);
		currTime = 0;
		if(isSetupTick){isSetupTick = false;return;}
		if(li.enemyDataLists.Count > 0){
			StartCoroutine("initEnemys",li);
			WholeControl.Instance.waveCount++;
			Resources.UnloadUnusedAssets();
		}
		// waveCount only grows when the level has enemy entries, so the boss appears with the
		// first real wave and never again.
		if(bi != null && WholeControl.Instance.waveCount==1)
		{
			InitBoss();
		}
	}
	
	/// <summary>
	/// npcRefreshCount bounds are inclusive thanks to the +1, since integer Random.Range excludes
	/// its maximum: [2,4] gives 2, 3 or 4 ships. They are placed 0.1 seconds apart at x in ±5 and 3
	/// ± 1 above the enemy HQ.
	/// </summary>
	IEnumerator initEnemys(LevelInfo li)
	{
		int npcCount = Random.Range(li.npcRefreshCount[0],li.npcRefreshCount[1]+1);
		for(int i=0;i<npcCount;i++)
		{
			int enemyIndex = Random.Range(0,li.enemyDataLists.Count);
			EnemyL el = li.enemyDataLists[enemyIndex];
			EnemyInfo ei = WholeControl.Instance.enemyData.allEnemyInfo[el.enemyId.ToString()][el.enemyLevel];
			GameObject shipObj = WholeControl.Instance.shipPool.GetAShip();
			shipObj.transform.position = new Vector3(Random.Range(-5f,5f),
												   WholeControl.Instance.EnemyHQ.transform.position.y+3+Random.Range(-1f,1f),
												   -1);
			shipObj.GetComponent<ShipMove>().Init ( ei );
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	/// <summary>
	/// Keeps the object in boss so Clear can destroy it. It is spawned within ±3 in x and 3 ± 1.5
	/// above the enemy HQ.
	/// </summary>
	private void InitBoss()
	{
		WholeControl.Instance.soundControl.PlaySound("OtherAudio/boos_warning");
		GameObject bossObj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Boss"),Vector3.zero,Quaternion.identity);
		bossObj.transform.parent = GameObject.Find("ShipArray").transform;
		
		bossObj.transform.position = new Vector3(Random.Range(-3f,3f),
												   WholeControl.Instance.EnemyHQ.transform.position.y+3+Random.Range(-1.5f,1.5f),
												   -1);
		
		bossObj.GetComponent<BossMove>().Init(bi);
		boss = bossObj;
	}
	#endregion
}
