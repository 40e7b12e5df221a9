/*
 * Drives the battle tick while the static isPlay flag is set. Each frame it pushes apart
 * overlapping same-side ships. It then rebuilds the front-line lists and points every idle ship at
 * its nearest opposing unit. Next it raises the static HandleUpdate event, which moving items
 * subscribe to, and finally advances the static TotalTime. The player side faces up the y axis and
 * the enemy side faces down.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShipControl : MonoBehaviour {
	public static bool isPlay = true;
	
	public delegate void Handle(GameObject e);
	public static event Handle HandleUpdate;
	
	public static float TotalTime=0;
	
	private float currTime;
	
	public List<GameObject>	enemyLists = new List<GameObject>();
	public List<GameObject>	playerLists = new List<GameObject>();
	
	
	public List<Handle>	HandleUpdateArray = new List<Handle>();
	// Use this for initialization
	void	Awake(){
		TotalTime=0;
		// Play starts off. Some other caller must set isPlay before anything moves.
		isPlay = false;
		currTime = 0;
	}
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Order matters: the target lists must be rebuilt before CheckEnemy reads them, and
		// subscribers run after targeting.
		if(isPlay)
		{
			CheckCollider();
			currTime = TotalTime;
		
			RefeshList();
			
			CheckEnemy();
			
			if(HandleUpdate != null)
					HandleUpdate (this.gameObject);
			
		
			TotalTime += Time.deltaTime;
		}
	}
	
	void CheckCollider()
	{
		
		
		for(int i =0;i<WholeControl.Instance.pshipLists.Count;i++)
		{
			for(int j = 0;j<WholeControl.Instance.pshipLists.Count;j++)
			{
				if(i!=j)
				{
					// Ordered pairs are checked both ways, so each ship in an overlapping pair
					// gets its own CrrectxValue message. The axis tests are a cheap filter,
					// because distance under 0.9 already means both axis gaps are under 1. HQs are
					// never pushed.
					if(Mathf.Abs(WholeControl.Instance.pshipLists[i].transform.position.y - WholeControl.Instance.pshipLists[j].transform.position.y) < 1f)
					{
						if(Mathf.Abs(WholeControl.Instance.pshipLists[i].transform.position.x - WholeControl.Instance.pshipLists[j].transform.position.x)<1f
						&&Vector3.Distance(WholeControl.Instance.pshipLists[i].transform.position,WholeControl.Instance.pshipLists[j].transform.position)<0.9f
						&&WholeControl.Instance.pshipLists[i].GetComponent<BaseHQ>()==null
						&&WholeControl.Instance.pshipLists[j].GetComponent<BaseHQ>()==null)
						{
							WholeControl.Instance.pshipLists[i].SendMessage("CrrectxValue",WholeControl.Instance.pshipLists[j].gameObject);
						}
					}
				}
				
			}
		}
		
		for(int i =0;i<WholeControl.Instance.eshipLists.Count;i++)
		{
			for(int j = 0;j<WholeControl.Instance.eshipLists.Count;j++)
			{
				if(i!=j)
				{
					if(Mathf.Abs(WholeControl.Instance.eshipLists[i].transform.position.y - WholeControl.Instance.eshipLists[j].transform.position.y) < 1f)
					{
						if(Mathf.Abs(WholeControl.Instance.eshipLists[i].transform.position.x - WholeControl.Instance.eshipLists[j].transform.position.x)<1f
						&&Vector3.Distance(WholeControl.Instance.eshipLists[i].transform.position,WholeControl.Instance.eshipLists[j].transform.position)<0.9f
						&&WholeControl.Instance.eshipLists[i].GetComponent<BaseHQ>()==null
						&&WholeControl.Instance.eshipLists[j].GetComponent<BaseHQ>()==null)
						{
							WholeControl.Instance.eshipLists[i].SendMessage("CrrectxValue",WholeControl.Instance.eshipLists[j].gameObject);
						}
					}
				}
				
			}
		}
			
	}
	
	void RefeshList()
	{
		// The player front line is the largest y, starting from 0. Only ships within 10 units
		// behind it, plus the HQ, are kept as targets. Example: ships at 30, 25 and 15 give a
		// front of 30, so only those above 20 stay.
		float frontY = 0;
		for(int i =0;i<WholeControl.Instance.pshipLists.Count;i++)
		{
			if(WholeControl.Instance.pshipLists[i].transform.position.y >frontY)
			{
				frontY = WholeControl.Instance.pshipLists[i].transform.position.y;
			}
		}
		playerLists.Clear();
		for(int i =0;i<WholeControl.Instance.pshipLists.Count;i++)
		{
			if(WholeControl.Instance.pshipLists[i].transform.position.y > frontY-10
				||WholeControl.Instance.pshipLists[i].GetComponent<BaseHQ>())
			{
				playerLists.Add(WholeControl.Instance.pshipLists[i]);
			}
		}
		
		
		
		 // The enemy front line is the smallest y, capped at 90. Ships more than 10 units behind
		 // it are dropped, except the HQ.
		 frontY = 90;
		for(int i =0;i<WholeControl.Instance.eshipLists.Count;i++)
		{
			if(WholeControl.Instance.eshipLists[i].transform.position.y < frontY)
			{
				frontY = WholeControl.Instance.eshipLists[i].transform.position.y;
			}
		}
		enemyLists.Clear();
		for(int i =0;i<WholeControl.Instance.eshipLists.Count;i++)
		{
			if(WholeControl.Instance.eshipLists[i].transform.position.y < frontY+10
				||WholeControl.Instance.eshipLists[i].GetComponent<BaseHQ>())
			{
				enemyLists.Add(WholeControl.Instance.eshipLists[i]);
			}
		}
	}
	
	void	CheckEnemy()
	{
		for(int i = 0;i<WholeControl.Instance.pshipLists.Count;i++)
		{
			// Every ship in the list must carry a ShipState. Only ships whose currEnemyType is
			// cout or no get a new target.
			if(WholeControl.Instance.pshipLists[i].GetComponent<ShipState>().currEnemyType == CustemType.CurrEnemyType.cout||WholeControl.Instance.pshipLists[i].GetComponent<ShipState>().currEnemyType == CustemType.CurrEnemyType.no)
			{
			
			
				// The search starts at a cap of 80 units. If no target is nearer than that,
				// nearestIndex stays 0 and the first entry of the list is sent.
				float minlength = 80;
				int nearestIndex = 0;
			for(int j = 0;j<enemyLists.Count;j++)
			{
				float templength = Vector3.Distance(WholeControl.Instance.pshipLists[i].transform.position,enemyLists[j].transform.position);
				if(templength < minlength)
				{
					minlength = templength;
					nearestIndex = j;
				}
			}
				WholeControl.Instance.pshipLists[i].SendMessage("TriggleEnemy",enemyLists[nearestIndex],SendMessageOptions.DontRequireReceiver);
			}

			
		}
		
		for(int i = 0;i<WholeControl.Instance.eshipLists.Count;i++)
		{
			if(WholeControl.Instance.eshipLists[i].GetComponent<ShipState>().currEnemyType == CustemType.CurrEnemyType.cout||WholeControl.Instance.eshipLists[i].GetComponent<ShipState>().currEnemyType == CustemType.CurrEnemyType.no)
			{
			
			
				// Enemy ships search with a much wider cap of 800 units, and the same index-0
				// fallback applies.
				float minlength = 800;
				int nearestIndex = 0;
			for(int j = 0;j<playerLists.Count;j++)
			{
				float templength = Vector3.Distance(WholeControl.Instance.eshipLists[i].transform.position,playerLists[j].transform.position);
				if(templength < minlength)
				{
					minlength = templength;
					nearestIndex = j;
				}
			}
				WholeControl.Instance.eshipLists[i].SendMessage("TriggleEnemy",playerLists[nearestIndex],SendMessageOptions.DontRequireReceiver);
			}

			
		}
	}
}
