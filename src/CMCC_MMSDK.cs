/*
 * Starts CMCC MM purchases and turns the SDK's result strings into game rewards. OnBilling looks
 * up a bean by list index, records a charge request under a fresh order ID, then calls the MM
 * order. When a success message arrives, AnalysisMsg extracts its paycode, the matching bean is
 * found by billingcode, onSuccess is raised and the same orderID is reported as charged. Queries
 * follow a similar path and hand the raw message to onQueryEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using AndroidBean;

public class CMCC_MMSDK : MonoBehaviour {

    /// <summary>
    /// Set only by the first enabled instance. Any instance that is disabled clears it, even one
    /// that never held it.
    /// </summary>
    public static CMCC_MMSDK Instance = null;

    /// <summary>
    /// Both OnBilling overloads and MMQuery index straight into this list, so an id outside
    /// 0..Count-1 throws ArgumentOutOfRangeException.
    /// </summary>
    public List<CMCC_MM_Bean> cmccbgLists = new List<CMCC_MM_Bean>();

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

    /// <summary>
    /// These four values are overwritten by each AnalysisMsg call; only paycode is read afterwards.
    /// </summary>
    private string tradeid = string.Empty;
    private string lifetime;
    private string orderid;
    private string paycode;

    public delegate void OnSuccess(int type, string spar, string propname, string count);
    /// <summary>
    /// Must be assigned before a success message arrives, or invoking it throws
    /// NullReferenceException.
    /// </summary>
    public OnSuccess onSuccess;

    public delegate void OnQueryEvent(string msg);
    public OnQueryEvent onQueryEvent;

    public string orderID;

    void Awake()
    {
        
    }

    void Start()
    {
    }



    void OnApplicationQuit()
    {
    }

    void Update()
    {
    }



    //计费
    public void OnBilling(int id)
    {

        CMCC_MM_Bean MM_Bean = cmccbgLists[id];
        // Kept in a field so the later success callback can report the same order ID to
        // OnChargeSuccess.
        orderID = WholeControl.Instance.GetOrderID();

        // double.Parse throws FormatException if billingprice or billingspar is empty or not
        // numeric, and then the MM order is never sent.
        TDGAVirtualCurrency.OnChargeRequest(orderID, MM_Bean.billingname, double.Parse(MM_Bean.billingprice), "CNY", double.Parse(MM_Bean.billingspar), "移动MM");
        CMCCMMAdnroid.Instance.MMOrder(MM_Bean.billingcode);
    }

    public void OnBilling(int id,int count)
    {
        CMCC_MM_Bean MM_Bean = cmccbgLists[id];
        orderID = WholeControl.Instance.GetOrderID();

        TDGAVirtualCurrency.OnChargeRequest(orderID, MM_Bean.billingname, double.Parse(MM_Bean.billingprice), "CNY", double.Parse(MM_Bean.billingspar), "移动MM");
        // Same as the single-argument overload except that the purchase count is forwarded to
        // MMOrder.
        CMCCMMAdnroid.Instance.MMOrder(MM_Bean.billingcode, count);
    }


    /// <summary>
    /// 计费成功
    /// </summary>
    /// <param name="msg"></param>
    private void onBillingSuccess(string msg)
    {
        Debug.Log("CMCC_MM Billing result is success! result is : " + msg);
        // Fills paycode from the message; if the message has no Paycode entry, paycode stays empty
        // and no reward is given.
        AnalysisMsg(msg);
        
        if (!string.IsNullOrEmpty(paycode))
        {
            // A paycode that matches no bean's billingcode gives no reward, and orderID keeps its
            // value.
            CMCC_MM_Bean singleBean = GetSingleBeanByCode(paycode);

            if (singleBean != null)
            {
                onSuccess(singleBean.billingtype, singleBean.billingspar, string.Empty, string.Empty);
                TDGAVirtualCurrency.OnChargeSuccess(orderID);
                // Cleared so that a repeated success for the same order is not reported with the
                // old ID.
                orderID = string.Empty;
            }
        }
    }

    /// <summary>
    /// 计费失败
    /// </summary>
    /// <param name="msg"></param>
    private void onBillingFail(string msg)
    {
        Debug.Log("CMCC_MM billing result is fail! result info is : " + msg);
    }

    /// <summary>
    /// Returns the first bean whose billingcode equals code exactly, or null if there is none.
    /// </summary>
    private CMCC_MM_Bean GetSingleBeanByCode(string code)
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

    /// <summary>
    /// 计费查询
    /// </summary>
    /// <param name="id"></param>
    public void MMQuery(int id)
    {
        CMCC_MM_Bean MM_Bean = cmccbgLists[id];

        CMCCMMAdnroid.Instance.MMQuery(MM_Bean.billingcode);
    }

    /// <summary>
    /// 计费查询成功
    /// </summary>
    /// <param name="msg"></param>
    private void OnQuerySuccess(string msg)
    {
        Debug.Log("CMCC_MM Query result is success! result is : " + msg);
        AnalysisMsg(msg);
        // onQueryEvent must be assigned, or this call throws after parsing.
        onQueryEvent(msg);
    }
    /// <summary>
    /// 计费查询失败
    /// </summary>
    /// <param name="msg"></param>
    private void OnQueryFail(string msg)
    {
        Debug.Log("CMCC_MM Query result is fail! result is : " + msg);
    }

    /// <summary>
    /// Parses comma-separated key:value pairs, e.g. "Paycode:3001,OrderID:ab" sets paycode "3001"
    /// and orderid "ab". Only the part after the first colon is kept, so "Time:12:30" gives
    /// lifetime "12".
    /// </summary>
    private void AnalysisMsg(string args)
    {
        // Reset first so that a key missing from this message cannot keep the value from the
        // previous one.
        lifetime = string.Empty;
        orderid = string.Empty;
        paycode = string.Empty;
        tradeid = string.Empty;

        string[] msgs = args.Split(',');

        for (int i = 0, imax = msgs.Length; i < imax; i++)
        {
            string[] msg_single = msgs[i].Split(':');

            // A recognised key with no colon after it makes msg_single[1] throw
            // IndexOutOfRangeException; unknown keys are skipped.
            switch (msg_single[0])
            {
                case "Time":
                    lifetime = msg_single[1];
                    break;
                case "OrderID":
                    orderid = msg_single[1];
                    break;

                case "Paycode":
                    paycode = msg_single[1];
                    break;

                case "tradeID":
                    tradeid = msg_single[1];
                    break;
            }
        }

        

    }


    /// <summary>
    /// Bills only the first bean with billingtype 1; if there is none, nothing happens.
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
