using UnityEngine;

/// <summary>
/// One ship slot of the battle bar: the ship picture, its rock cost and the button cooldown. A
/// locked slot keeps its lock sprite and has no pi.
/// </summary>
[System.Serializable]
public class ButtomShipInfoData
{
	public tk2dSprite tkLockSprite;//锁定图标
	public tk2dSprite tkSpriteShip;//舰船图标
	public UILabel consumeLabel;//建造消耗的矿石
	public UISprite showCDSprite;//冷却遮罩
	public PlayerInfo pi;
	public float totalCDTime;//按钮冷却时间
	/// <summary>
	/// Seconds into the cooldown; below 0 while the slot is idle.
	/// </summary>
	public float currTime = -1f;

	/// <summary>
	/// The first call starts the cooldown; each later call, once per ShipControl tick, advances it.
	/// When totalCDTime is reached the fill is hidden and the slot is idle again.
	/// </summary>
	public void ChangeTime()
	{
		if (currTime < 0f)
		{
			currTime = 0f;
		}
		else
		{
			currTime += Time.deltaTime;
		}
		if (currTime >= totalCDTime)
		{
			showCDSprite.gameObject.SetActive(false);
			currTime = -1f;
		}
		else
		{
			showCDSprite.fillAmount = 1f - currTime / totalCDTime;
		}
	}

	/// <summary>
	/// Greys the ship picture while the rock in hand does not cover its cost.
	/// </summary>
	public void CheckRock(int rock)
	{
		if (pi == null)
		{
			return;
		}
		tkSpriteShip.color = rock >= pi.rockValue ? Color.white : new Color(0.5f, 0.5f, 0.5f);
	}

	public void Clear()
	{
		currTime = -1f;
		showCDSprite.gameObject.SetActive(false);
	}
}
