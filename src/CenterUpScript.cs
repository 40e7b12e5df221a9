/*
 * Shows the two rock upgrades and buys them with diamonds. Init reads the current speed and volume
 * levels from ppdata, uses them to index the gamebaseData tables, and fills the labels and
 * buttons. Each upgrade method checks that a next row exists and that the balance covers the
 * current row's consume, then lowers the balance through bub.AddDiamond, stores the new level,
 * calls Init again to refresh and reports the purchase. When the balance is short, the buy-diamond
 * dialog opens instead.
 */
using UnityEngine;

/// <summary>
/// Rock upgrades on the upgrade screen: mining speed and rock capacity, each bought with
/// diamonds. A consume of -1 marks the top level.
/// </summary>
public class CenterUpScript : MonoBehaviour {
	public UILabel speedLevel;//采矿速度等级
	public UILabel speedValue;//每秒矿石
	public UILabel speedConsume;//升级消耗的钻石
	public UIButton speedButton;

	public UILabel volumeLevel;//矿石容量等级
	public UILabel volumeValue;//最大容量
	public UILabel volumeConsume;
	public UIButton volumeButton;

	// Use this for initialization
	void Start () {
	
	}

	public void Init()
	{
		RockUpSpeedInfo rusi = WholeControl.Instance.gamebaseData.allRockUpInfo[WholeControl.Instance.ppdata.CurrentRockSpeedLevel];
		// Levels are stored from 0 and shown from 1.
		speedLevel.text = (WholeControl.Instance.ppdata.CurrentRockSpeedLevel + 1).ToString();
		speedValue.text = rusi.speed.ToString();
		ShowConsume(rusi.consume, speedConsume, speedButton);

		RockVolumeInfo rvi = WholeControl.Instance.gamebaseData.allRockVolumeInfo[WholeControl.Instance.ppdata.CurrentRockVolumeLevel];
		volumeLevel.text = (WholeControl.Instance.ppdata.CurrentRockVolumeLevel + 1).ToString();
		volumeValue.text = rvi.maxVolume.ToString();
		ShowConsume(rvi.consume, volumeConsume, volumeButton);
	}

	private void ShowConsume(int consume, UILabel consumeLabel, UIButton upgradeButton)
	{
		if (consume == -1)
		{
			// A consume of -1 disables the button and blanks its cost.
			upgradeButton.isEnabled = false;
			consumeLabel.text = string.Empty;
		}
		else
		{
			upgradeButton.isEnabled = true;
			consumeLabel.text = consume.ToString();
		}
	}

	/// <summary>
	/// Any press counts as a tutorial click, even if the upgrade fails.
	/// </summary>
	private void RockSpeedUp()
	{
		WholeControl.Instance.cds.isClick = true;
		int nextLevel = WholeControl.Instance.ppdata.CurrentRockSpeedLevel;
		nextLevel ++;
		// For example, level 2 in a four-row table gives nextLevel 3, which is below 4, so the
		// upgrade is allowed.
		if (nextLevel < WholeControl.Instance.gamebaseData.allRockUpInfo.Count)
		{
			// The price is the current row's consume (nextLevel - 1), the same number Init shows
			// on the button.
			float cost = WholeControl.Instance.gamebaseData.allRockUpInfo[nextLevel - 1].consume;
			if (WholeControl.Instance.ppdata.CurrentDiamond >= cost)
			{
				// The diamonds go first; the level is then stored, and Init redraws both rows.
				WholeControl.Instance.bub.AddDiamond(-1f * cost);

				WholeControl.Instance.ppdata.CurrentRockSpeedLevel = nextLevel;

				Init();

				TalkingDataSDK.Instance.UploadRockSpeed(nextLevel);
				TDGAItem.OnPurchase("Upgrade Rock Speed", 1, cost);
			}
			else
			{
				WholeControl.Instance.uamc.ShowBuyDiamondConfim();
				Debug.LogWarning("Money Money You Know~?");
			}
		}
		else
		{
			Debug.LogWarning("Rock speed has been max level~!");
		}
	}

	private void RockVolumeUp()
	{
		WholeControl.Instance.cds.isClick = true;
		int nextLevel = WholeControl.Instance.ppdata.CurrentRockVolumeLevel;
		nextLevel ++;
		if (nextLevel < WholeControl.Instance.gamebaseData.allRockVolumeInfo.Count)
		{
			// As with speed, the cost comes from the volume row of the current level.
			float cost = WholeControl.Instance.gamebaseData.allRockVolumeInfo[nextLevel - 1].consume;
			if (WholeControl.Instance.ppdata.CurrentDiamond >= cost)
			{
				WholeControl.Instance.bub.AddDiamond(-1f * cost);

				WholeControl.Instance.ppdata.CurrentRockVolumeLevel = nextLevel;

				Init();

				TalkingDataSDK.Instance.UploadRockVolume(nextLevel);
				TDGAItem.OnPurchase("Upgrade Rock Volume", 1, cost);
			}
			else
			{
				WholeControl.Instance.uamc.ShowBuyDiamondConfim();
				Debug.LogWarning("Money Money You Know~?");
			}
		}
		else
		{
			Debug.LogWarning("Rock volume has been max level~!");
		}
	}
}
