/*
 * Holds a list of billing entries and turns a semicolon-separated result string into a success
 * callback. The component registers itself as the static Instance while it is enabled. ActiveGame
 * passes the index of the first entry whose billingtype is 1 to OnBilling. SmsResult handles
 * status 1 or 3 by looking up the entry by its code, raising onSuccess with that entry's
 * billingtype and billingspar, reporting orderID as a charge success, and then clearing orderID.
 */
using UnityEngine;
using System.Collections.Generic;
namespace AndroidBean
{
    public class CUCC_Bean
    {
        public string feecode = string.Empty;
        public string billingcode = string.Empty;
        public string billingname = string.Empty;
        public string billingprice = string.Empty;
        public int billingtype=0;
        public int billingmode = 0;
        public string billingspar;
    }
}
//-------------------------------------------
public class CUCCBillingSDK : MonoBehaviour
{
    public delegate void OnSuccess(int type,string spar,string propname,string count);
    public OnSuccess onSuccess;

    public static CUCCBillingSDK Instance = null;
    public string orderID;
    public List<AndroidBean.CUCC_Bean> cuccbgLists = new List<AndroidBean.CUCC_Bean>();

    void OnEnable()
    {
        // The first component to be enabled becomes Instance, and later ones leave it unchanged.
        // OnDisable sets it back to null.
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
    // Update is called once per frame
    void Update()
    {
    }
    public void OnBilling(int index)
    {

    }

    AndroidBean.CUCC_Bean GetSingleBeanByCode(string code)
    {
        // Does a linear search and returns the first entry whose billingcode exactly equals code.
        // It returns null when nothing matches, including when the list is empty.
        foreach (AndroidBean.CUCC_Bean c in cuccbgLists)
        {
            if (c.billingcode == code)
            {
                return c;
            }
        }
        return null;

    }
    public void ActiveGame()
    {
        // Stops at the first match, so with billingtypes {0, 1, 1} only index 1 reaches OnBilling.
        for (int i = 0; i < cuccbgLists.Count; i++)
        {
            if (cuccbgLists[i].billingtype == 1)
            {
                this.OnBilling(i);
                break;
            }
        }
    }
    void SmsResult(string value)
    {
        // Splits on ';', which is the char at index 0 of the literal. For example, "1;A01" gives
        // status "1" and code "A01".
        string[] values = value.Split(";"[0]);
        switch (values[0])
        {
            case "1":
            case "3":
                AndroidBean.CUCC_Bean cb = this.GetSingleBeanByCode(values[1]);
                if (cb != null)
                {
                    onSuccess(cb.billingtype, cb.billingspar, string.Empty, string.Empty);
                    //统计
                    TDGAVirtualCurrency.OnChargeSuccess(this.orderID);
                    this.orderID = string.Empty;
                }
                break;
            // Statuses 2, 4, 5 and any other value leave onSuccess uncalled and orderID unchanged.
            case "2":
                break;
            case "4":
                break;
            case "5":
                break;
            default:
                break;
        }
    }
}
