/*
 * Runs one side's headquarters. It takes its starting health from game data, adds itself to its
 * side's shared ship list and moves its parent into place on screen. When its health runs out it
 * ends the match. Damage arrives through DecreaseBlood. Objects registered through
 * ChangeInvincibleTrue keep a Player-tagged HQ from taking damage until every one of them has been
 * removed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class BaseHQ : MonoBehaviour {
	
	public GameObject signPos;
	public Camera UICamera;
	public Camera GameCamera;
	public GameObject UIGame;
	public CustemType.RoleType currType = CustemType.RoleType.other;
	
	public float m_Blood;
	
	List<GameObject>	invincibleList = new List<GameObject>();
	bool 	isInvincible;

	void Awake () {
	
		
	}
	
	void Init()
	{
		
		// Enemy HQ health comes from the current level data, and player HQ health from the entry
		// for the player's current level. Each HQ joins its side's list, which ShipControl scans
		// every tick.
		if(currType == CustemType.RoleType.EnemyHQ){
			m_Blood = float.Parse(WholeControl.Instance.currLi.baseBlood);
			WholeControl.Instance.eshipLists.Add(gameObject);
		}
		else if(currType == CustemType.RoleType.PlayerHQ){
			
			m_Blood =(float)WholeControl.Instance.gamebaseData.allRockVolumeInfo[WholeControl.Instance.ppdata.CurrentRockVolumeLevel].baseBlood;
			WholeControl.Instance.pshipLists.Add(gameObject);
		}
		
		
		invincibleList.Clear();
	}
	
	void Start () {
		SetPos ();
	}
	
	//重设大本营的位置
	void SetPos()
	{
		// Moves the parent, not this object. The player HQ goes where signPos appears through the
		// UI camera. The enemy HQ goes to the top centre of the screen, shifted by 70 minus the
		// camera height.
		if(currType == CustemType.RoleType.PlayerHQ)
		{
			Vector3 temVec3 = UICamera.WorldToScreenPoint(signPos.transform.position);
			temVec3 = GameCamera.ScreenToWorldPoint(temVec3);
			
			transform.parent.transform.position = new Vector3(temVec3.x,temVec3.y,0);
		}
		else
		{
			Vector3 temVec3 = new Vector3(Screen.width*0.5f,Screen.height,0);
			temVec3 = GameCamera.ScreenToWorldPoint(temVec3);
			
			transform.parent.transform.position = new Vector3(temVec3.x,temVec3.y-GameCamera.transform.position.y+70,0);
		}
		
		
	}
	
	
	void Update () {
		
	}
	void TriggleEnemy(GameObject gobj)
	{
	}
	
	void	ChangeInvincibleTrue(GameObject gobj)
	{
		if(tag == "Player")
			{
				isInvincible =true;
				if(!invincibleList.Contains(gobj))
				{
					invincibleList.Add(gobj);
				}
			}
	}
	public void 	ChangeInvincibleFalse(GameObject gobj)
	{
				// The flag clears only when the last registered object leaves, so overlapping
				// sources don't cancel each other.
				if(invincibleList.Contains(gobj))
				{
					invincibleList.Remove(gobj);
					if(invincibleList.Count == 0)
					{
						isInvincible = false;
					}
				}
	}
	
	public void DecreaseBlood(float Invalue)
	{
		// A value of -1 marks an HQ that is already destroyed, so later hits do nothing. Example:
		// 5 health hit for 8 gives -3, which is clamped to 0 and starts the death sequence once.
		if(isInvincible||m_Blood==-1)
		{
			return;
		}
		m_Blood -= Invalue;
		m_Blood = m_Blood>=0?m_Blood:0;
		
		if(m_Blood ==0)
		{
			DieEffect();
			
			WholeControl.Instance.Pause();
			StartCoroutine("ShowOver");
			WholeControl.Instance.soundControl.PlaySound(20);
			WholeControl.Instance.ums.stepCollider.SetActive(true);
		
			m_Blood =-1;
		}
	}
	
	
	
	IEnumerator ShowOver()
	{
		yield return new WaitForSeconds(2);
		// The enemy HQ falling means the player won.
		if(currType == CustemType.RoleType.EnemyHQ){
			
			UIMainScripts.Instance.Win();
			Debug.Log ("Player Win~!");
		}
		else if(currType == CustemType.RoleType.PlayerHQ){
			UIMainScripts.Instance.Fail();
			Debug.Log ("Enemy Win~!");
		}
		
	}
	void DieEffect()
	{
		WholeControl.Instance.InstantiateOther("Prefabs/NpcBomb/jidibaozha",transform.position);
	
	}
	
	
	
}
