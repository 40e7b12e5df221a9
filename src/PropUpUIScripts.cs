using UnityEngine;

/// <summary>
/// Item upgrade panel: shows the selected item through PropertyClass, upgrades it and buys stock
/// with diamonds. When the balance is short it opens the second buy-diamond dialog.
/// </summary>
public class PropUpUIScripts : MonoBehaviour {
	public int currPropId = 0;
	public PropertyClass pc = new PropertyClass();

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Item 0 is always selected on entry.
	/// </summary>
	public void Init()
	{
		currPropId = 0;
		pc.Init(currPropId, Vector3.zero, false);
	}

	/// <summary>
	/// The button's GameObject name must be the item index; any other name is only logged.
	/// </summary>
	private void ChangeSelectProperty(GameObject propObj)
	{
		try
		{
			if (currPropId != int.Parse(propObj.name))
			{
				currPropId = int.Parse(propObj.name);
				pc.Init(currPropId, propObj.transform.position, true);
			}
		}catch (System.Exception ex)
		{
			Debug.LogWarning("PropertyID Error: Please change the button name to property id"+ex.Message);
		}
	}

	/// <summary>
	/// Raises the selected item one level if another level exists and the balance covers the
	/// current level's consume. Any press counts as a tutorial click, even if the upgrade fails.
	/// </summary>
	private void LevelUp()
	{
		WholeControl.Instance.cds.isClick = true;
		int nextLevel = WholeControl.Instance.ppdata.CurrentPropertys[currPropId];
		nextLevel ++;
		if (nextLevel < WholeControl.Instance.proptyData.allProptyInfo[currPropId.ToString()].Count)
		{
			float cost = (float)pc.pti.consume;
			if (WholeControl.Instance.ppdata.CurrentDiamond >= cost)
			{
				WholeControl.Instance.bub.AddDiamond(-1f * cost);

				WholeControl.Instance.ppdata.CurrentPropertys[currPropId] = nextLevel;
				WholeControl.Instance.ppdata.PropertysSave();

				pc.Init(currPropId, Vector3.zero, false);

				TalkingDataSDK.Instance.UploadPropertyLevel(currPropId, nextLevel);
				ProptyInfo pti = WholeControl.Instance.proptyData.allProptyInfo[currPropId.ToString()][0];
				TDGAItem.OnPurchase("Upgrade " + pti.name, 1, cost);
			}
			else
			{
				WholeControl.Instance.uamc.ShowBuyDiamondConfim2();
				Debug.LogWarning("Money Money You Know~?");
			}
		}
		else
		{
			Debug.LogWarning("This property has been max level~!");
		}
	}

	/// <summary>
	/// Buys one of the selected item at the current level's price; stock is capped at 999.
	/// </summary>
	private void Buy()
	{
		float price = (float)pc.pti.price;
		if (WholeControl.Instance.ppdata.CurrentDiamond >= price)
		{
			if (WholeControl.Instance.ppdata.PropertyCounts[currPropId] + 1 <= 999)
			{
				ProptyInfo pti = WholeControl.Instance.proptyData.allProptyInfo[currPropId.ToString()][0];
				TDGAItem.OnPurchase(pti.name, 1, price);
				WholeControl.Instance.bub.AddDiamond(price * (-1));
				WholeControl.Instance.ppdata.PropertyCounts[currPropId]++;
				WholeControl.Instance.ppdata.PropertyCountSave();
				pc.UpdateCount(currPropId);
			}
			else
			{
				Debug.LogWarning("This Count has been max count~!");
			}
		}
		else
		{
			WholeControl.Instance.uamc.ShowBuyDiamondConfim2();
			Debug.LogWarning("Money Money You Know~?");
		}
	}
}
