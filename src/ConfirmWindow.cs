using UnityEngine;

/// <summary>
/// Asks before a carrier payment: a gem pack from the store (ShowBuy) or the activation of the
/// full game (ShowActive). The component sits on an active object and shows or hides window.
/// </summary>
public class ConfirmWindow : MonoBehaviour {
	public static ConfirmWindow Instance = null;

	public GameObject window;//确认框
	public GameObject buyShow;//购买钻石的提示
	public GameObject activeShow;//激活游戏的提示
	public UILabel priceLabel;//价格
	public UILabel sparLabel;//钻石数量

	private StoreUIScript store;
	private int selectIndex = -1;
	private bool isActive = false;

	void OnEnable()
	{
		Instance = this;
	}

	void OnDisable()
	{
		Instance = null;
	}

	public void ShowBuy(StoreUIScript store, int index, string price, string spar)
	{
		this.store = store;
		selectIndex = index;
		isActive = false;
		priceLabel.text = price;
		sparLabel.text = spar;
		buyShow.SetActive(true);
		activeShow.SetActive(false);
		window.SetActive(true);
	}

	public void ShowActive()
	{
		store = null;
		selectIndex = -1;
		isActive = true;
		buyShow.SetActive(false);
		activeShow.SetActive(true);
		window.SetActive(true);
	}

	private void Confirm()//确定
	{
		window.SetActive(false);
		if (isActive)
		{
			WholeControl.Instance.ActiveGame();
		}
		else if (store != null && store.onBilling != null)
		{
			store.onBilling(selectIndex);
		}
	}

	private void Cancel()//取消
	{
		window.SetActive(false);
	}
}
