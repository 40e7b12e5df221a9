/*
 * Starts a purchase for an entry of zplaybgLists and handles the text result that comes back.
 * OnBilling records the chosen index and a new order ID, reports the charge request, then calls
 * pay with this object's name and "handleResult" as where the reply goes. On success, handleResult
 * uses that index and order ID to call onSuccess and report the charge.
 */
using UnityEngine;
using System.Collections.Generic;
using AndroidBean;

public class AlvaraPaySDK : MonoBehaviour
{
    public delegate void OnSuccess(int type, string spar, string propname,string count);
    public OnSuccess onSuccess;
	
	public List<AlvaraPay_Bean> zplaybgLists = new List<AlvaraPay_Bean>();
	public static AlvaraPaySDK Instance = null;
	
	private int currID = 0;
    public string orderID;
	void OnEnable()
	{
		if(Instance == null) 
		{
			Instance = this;
		} 
	}
	
	void OnDisable()
	{
		Instance = null;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	
	public void OnBilling(int index) {
		currID = index;
		AlvaraPay_Bean m_Bean = zplaybgLists[index];
        orderID = WholeControl.Instance.GetOrderID();
        TDGAVirtualCurrency.OnChargeRequest(orderID, m_Bean.billingname, double.Parse(m_Bean.billingprice),"CNY" ,double.Parse(m_Bean.billingspar),"Alvara");
        AlvaraBillingAndroid.Instance.pay(m_Bean.billingcode,this.gameObject.name,"handleResult");
	}
	
	public void handleResult(string msg)
	{
		Debug.Log("AlvaraPay result is : "+msg);
		// Only the first '@'-separated field is used: "1" is success, while "0" and "2" do
		// nothing.
		string[] arr = msg.Split('@');
		switch(arr[0])
		{
		case "0":
			break;
		case "1":
			// success
			if (currID == -1) {
				return;
			}
			AlvaraPay_Bean m_Bean = zplaybgLists[currID];
			if(m_Bean != null)
			{				
				if(m_Bean.billingtype == 0)
				{
					// For type 0, billingspar is read as "name*count+spar": for example,
					// "coin*100+6" gives onSuccess(0, "6", "coin", "100").
					string[] tepStrings = m_Bean.billingspar.Split('+');
                    string[] tepStrs = tepStrings[0].Split('*');
                    onSuccess(0, tepStrings[1], tepStrs[0], tepStrs[1]);
                    TDGAVirtualCurrency.OnChargeSuccess(orderID);
                    orderID = string.Empty;
				}
				else
				{
                    onSuccess(m_Bean.billingtype, m_Bean.billingspar, string.Empty, string.Empty);
                    TDGAVirtualCurrency.OnChargeSuccess(orderID);
                    orderID = string.Empty;
				}
			}
			currID = -1;
			break; 
		case "2":
			break;
		}
	}

	private AlvaraPay_Bean GetSingleBeanByCode(string code)
	{
		foreach(AlvaraPay_Bean tepBean in zplaybgLists)
		{
			if(tepBean.billingcode == code)
			{
				return tepBean;
			}
		}
		return null;
	}

	public void ActiveGame(){
		for(int i = 0;i < zplaybgLists.Count;i++){
			// Only the first entry whose billingtype is 1 is bought; any later ones are skipped.
			if(zplaybgLists[i].billingtype == 1){
				currID = i;
				OnBilling(i);
				break;
			}
		}
	}
}
