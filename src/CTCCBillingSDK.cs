/*
 * Drives CTCC SMS purchases. Awake registers this object's name with the plugin, Start loads the
 * billing beans from the ctcc-data CSV resource, and OnBilling logs a charge request and opens the
 * SMS confirmation. The plugin's smsOK and smsFail callbacks look up the bean by feecode, raise
 * onSuccess and report the stored orderID as charged. On Android, Escape opens the quit prompt.
 */
using UnityEngine;
using System.Collections.Generic;
using AndroidBean;


public class CTCCBillingSDK : MonoBehaviour
{
    public static CTCCBillingSDK Instance = null;

    public List<CTCC_Bean> ctccbgLists = new List<CTCC_Bean>();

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
        // Passes this GameObject's name to the plugin so it can address this object.
        CTCCBillingPlugin.Instance.InitSMS(gameObject.name); //Init_SMSBilling
    }


    // Use this for initialization
    void Start()
    {
        TextAsset mytxtData = (TextAsset)Resources.Load("BillingTxtData/ctcc-data");//ctcc-data
        // Becomes null if the CSV header does not match CTCC_Bean's fields, and every later lookup
        // then fails.
        ctccbgLists = CSVRead.Instance.ReadScvByTxt<CTCC_Bean>(mytxtData);

    }

    // Update is called once per frame
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                WholeControl.Instance.ShowGameQuit();
            }
        }
    }


    /// <summary>
    /// 计费索引
    /// </summary>
    /// <param name="index"></param>
    public void OnBilling(int index)
    {
        CTCC_Bean ctccbean = ctccbgLists[index];
        // Activation items (billingtype 1) pass false as SMSCheck's last argument; all others pass
        // true.
        bool type = true;
        if (ctccbean.billingtype == 1)
        {
            type = false;
        }

        orderID = WholeControl.Instance.GetOrderID();
        TDGAVirtualCurrency.OnChargeRequest(orderID, ctccbean.billingname, double.Parse(ctccbean.billingprice), "CNY", double.Parse(ctccbean.billingspar), "电信");

        // The confirmation text shows the price from the bean; the fee code and billing code
        // identify the purchase to the plugin.
        CTCCBillingPlugin.Instance.SMSCheck(ctccbean.feecode, ctccbean.billingcode, "点击确定将会发送一条" + ctccbean.billingprice + "元短信,不含信息费.", "发送成功!", type);

    }

    public delegate void OnSuccess(int type, string spar, string propname, string count);
    public OnSuccess onSuccess;
    public string orderID;

    private void smsFail(string value)
    {
        
        // value is expected as "feecode,flag", e.g. "F001,1"; flag "1" is rewarded just like
        // smsOK, and anything else is only logged.
        string[] strs = value.Split(',');

        if (strs[1]=="1")
        {
            CTCC_Bean ctccbean = GetCTCCBean(strs[0]);

            if (ctccbean != null)
            {
                onSuccess(ctccbean.billingtype, ctccbean.billingspar, string.Empty, string.Empty);
                TDGAVirtualCurrency.OnChargeSuccess(orderID);
                orderID = string.Empty;
            }
           
        }
        
        
        Debug.Log(value);
    }

    private void smsOK(string value)
    {
        // Here the whole value is the feecode.
        CTCC_Bean ctccbean = GetCTCCBean(value);

        if (ctccbean != null)
        {
            onSuccess(ctccbean.billingtype, ctccbean.billingspar, string.Empty, string.Empty);
            TDGAVirtualCurrency.OnChargeSuccess(orderID);
            orderID = string.Empty;
        }
        

        Debug.Log(value);
    }

    /// <summary>
    /// 开启游戏
    /// </summary>
    public void ActiveGame()
    {
        for (int i = 0; i < ctccbgLists.Count; i++)
        {
            if (ctccbgLists[i].billingtype == 1)
            {
                OnBilling(i);
                break;
            }
        }
    }

    /// <summary>
    /// Matches on feecode, not billingcode, because the SMS callbacks return the fee code.
    /// </summary>
    private CTCC_Bean GetCTCCBean(string args)
    {
        foreach (var item in ctccbgLists)
        {
            if (item.feecode == args)
            {
                return item;
            }
        }
        return null;
    }


   


}
