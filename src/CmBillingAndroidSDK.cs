/*
 * Wraps CMCC game-base billing. OnBilling turns a list index into a billing code and asks the SDK
 * to bill it, naming this object and OnBillingResult for the reply. The reply is split into code
 * and status, and on success the reward fields are decoded from the bean's billingspar and passed
 * to onSuccess.
 */
using UnityEngine;
using System.Collections.Generic;
using AndroidBean;


public class CmBillingAndroidSDK : MonoBehaviour {

    public List<CMCC_GB_Bean> cmccbgLists = new List<CMCC_GB_Bean>();

    public delegate void OnSuccess(int type, string spar, string propname, string count);
    public OnSuccess onSuccess;


    public static CmBillingAndroidSDK Instance = null;

    void OnEnable()
    {
        if (Instance == null)
        {
            Instance = this;
        }

    }

    void OnDisable()
    {
        Instance = null;
    }


    void Awake()
    {        
        
    }

    void Start() 
    {
	}

    void Update()
    {

    }

    void OnApplicationQuit()
    {
    }



    public void CheckGameBackgroundMusic()
    {

        // Only logs the SDK's music flag; nothing else depends on it.
        if (CmBillingAndroid.Instance.IsMusicEnabled())
        {
            Debug.Log("IsMusicEnabled=true");
        }
        else
        {
            Debug.Log("IsMusicEnabled=false");
        }
    }

    private void OnBillingResult(string result)
    {

        Debug.Log("BillingResult=" + result);

        // result is "code|status", e.g. "001|1"; status 1 rewards, 2 logs a failure, and 0 and 3
        // are ignored.
        string[] msg = result.Split('|');

        switch (msg[1])
        {
            case "3":
                break;

            case "1":

                CMCC_GB_Bean singleBean = GetSingleBeanByCode(msg[0]);

                if (singleBean != null)
                {
                    if (singleBean.billingtype == 0)
                    {
                        // For type 0, billingspar is "item*count+spar", e.g. "gem*10+500" yields
                        // onSuccess(0, "500", "gem", "10"); without '+' or '*' the indexing
                        // throws.
                        string[] _spar = singleBean.billingspar.Split('+');
                        string[] _itembuy = _spar[0].Split('*');
                        onSuccess(0, _spar[1], _itembuy[0], _itembuy[1]);


                    }
                    else if (singleBean.billingtype == 1)
                    {
                        onSuccess(1, singleBean.billingspar, string.Empty, string.Empty);
                    }
                }
                break;

            case "2":
                Debug.Log("CMCC-GB-Billing : Billing fail . code is " + msg[0]);
                break;

            case "0":
                break;
        }

    }


    private CMCC_GB_Bean GetSingleBeanByCode(string code)
    {
        foreach (var item in cmccbgLists)
        {
            if (item.billingcode == code)
            {
                return item;
            }
        }
        return null;
    }

    public void Billing(string index)
    {

        // Billing is only started when the SDK reports the code as not yet activated, so an
        // already activated code produces no call and no result.
        if (!CmBillingAndroid.Instance.GetActivateFlag(index))
        {

            CmBillingAndroid.Instance.DoBilling(true, false, index, this.gameObject.name, "OnBillingResult");
        
        }

    }

    public void OnBilling(int id)
    {
        Billing(cmccbgLists[id].billingcode);
    }

    /// <summary>
    /// Bills the first bean with billingtype 1, if any.
    /// </summary>
    public void ActiveGame()
    {
        for (int i = 0; i < cmccbgLists.Count; i++)
        {
            if (cmccbgLists[i].billingtype == 1)
            {
                OnBilling(i);
                break;
            }
        }
    }


}
