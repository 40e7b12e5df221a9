/*
 * Runs the diamond store. Init clears old rows, creates one row per billing-type-2 entry in
 * CTCCBillingSDK's list, wires the SDK's billing and success callbacks, and shows the diamond
 * total. A buy click checks for the "Actived" key and then opens the confirm window. When the SDK
 * reports success, OnSuccess grants items and diamonds. ShowAddSpar flashes a "+N" label that
 * hides itself two seconds later, and other handlers credit free or reward diamonds and report
 * them to analytics.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreUIScript : MonoBehaviour {
    public UILabel sparLabel;
    public float canSparValue;
    public List<ProductItemScriptad> pisad = new List<ProductItemScriptad>();
    public GameObject m_productParent;

    public UILabel showspar;
    public UIPanel freeGetSpar;
    public UIGrid sparNoProp;
    public UIGrid sparHasProp;

    public UIButton buyProp;//按道具购买按钮
    public UIButton buySpar;//按钻石购买按钮

    public delegate void OnBilling(int selectID);
    /// <summary>
    /// Init sets this to the SDK's OnBilling, and it stays null when there is no SDK instance.
    /// </summary>
    public OnBilling onBilling = null;//计费委托
    public GameObject ctccShow;
    public bool isInited = false;//是否已经初始化

    public UISprite sparbg;
    public UILabel sparbglabel;
    private void SortGrid()//将组里的按钮赋值
    {
        sparHasProp.repositionNow = true;
        sparNoProp.repositionNow = true;
    }


    public void Init()
    {
        ClearProductitem();//清除道具列表
        // Below newerLead 2 the label shows a 5000 free offer, but AddDiamond pays it only at
        // newerLead 1.
        if (WholeControl.Instance.ppdata.newerLead < 2)
            sparLabel.text = 5000 + string.Empty;

        else
            sparLabel.text = 0 + string.Empty;

        if (CTCCBillingSDK.Instance != null)
        {
            if (CTCCBillingSDK.Instance.ctccbgLists.Count > 0)
                {
                    buySpar.gameObject.SetActive(false);
                    buyProp.gameObject.SetActive(false);
                    for (int i = 0; i < CTCCBillingSDK.Instance.ctccbgLists.Count; i++)
                    {
                        // The entry's position i in ctccbgLists is what the row receives. OnClick
                        // later uses a button's numeric name as an index into this same list.
                        AndroidBean.CTCC_Bean bean = CTCCBillingSDK.Instance.ctccbgLists[i];
                            if (bean.billingtype == 2)
                            {
                                if (!sparNoProp.gameObject.activeSelf)
                                {
                                    sparNoProp.gameObject.SetActive(true);
                                }
                                InstantiateProduct(i, bean.billingspar, bean.billingprice);//实列化道具
                            }
                    }
                }
            onBilling = CTCCBillingSDK.Instance.OnBilling;
            CTCCBillingSDK.Instance.onSuccess = OnSuccess;
        }
        sparHasProp.repositionNow = true;
        sparNoProp.repositionNow = true;
        isInited = true;
        // Formats with two decimals and cuts at the point, so 1234.567 becomes "1234.57" and then
        // "1234".
        string diamondText =((double) WholeControl.Instance.ppdata.CurrentDiamond).ToString("F");
        diamondText = diamondText.Substring(0, diamondText.IndexOf('.'));
        showspar.text =diamondText ;
        sparbg.gameObject.SetActive(false);
        sparbglabel.gameObject.SetActive(false);
    }

	// Update is called once per frame
	void Update ()
    {
    }

    private string GetNameByID(string selectID)
    {
        switch (selectID)
        {
            case "huojian":
                return "eff_1";
            case "jiguang":
                return "gmenu19";
            case "heitong":
                return "gmenu6";
            case "hudun":
                return "gmenu18";
        }
        return string.Empty;
    }
    private void InstantiateProducts() 
    {
        
    }

    private void InstantiateProduct(int id,string sparvalue,string price)
    {
        GameObject productItem = (GameObject)Instantiate(Resources.Load("Prefabs/UI/productitemNoProp", typeof(GameObject)), Vector3.zero, Quaternion.identity);
        // Parenting keeps the world transform, so scale and local position are reset afterwards,
        // and the grid reposition in Init then lays the row out.
        productItem.transform.parent = sparNoProp.transform;
        productItem.transform.localScale = Vector3.one;
        productItem.transform.localPosition = Vector3.zero;
        ProductItemScriptad pis = productItem.GetComponent<ProductItemScriptad>();
        pis.Init(id, sparvalue, price, string.Empty,string.Empty);
        UIEventListener listener = UIEventListener.Get(pis.buyButton.gameObject);
        listener.onClick += OnClick;
    }
    private void InstantiateProduct(int id, string sparvalue, string price,string propname,string propcount)
    {
        // Works like the other overload, but uses the has-prop prefab under sparHasProp and passes
        // the prop name and count through.
        GameObject productItem = (GameObject)Instantiate(Resources.Load("Prefabs/UI/productitemHasProp", typeof(GameObject)), Vector3.zero, Quaternion.identity);
        productItem.transform.parent = sparHasProp.transform;
        productItem.transform.localScale = Vector3.one;
        productItem.transform.localPosition = Vector3.zero;
        ProductItemScriptad pis = productItem.GetComponent<ProductItemScriptad>();
         pis.Init(id, sparvalue, price, propname, propcount);
        UIEventListener listener = UIEventListener.Get(pis.buyButton.gameObject);
        listener.onClick += OnClick;
    }

    private void OnClick(GameObject gobj)
    {
        int value = -1;
        bool isNumber = int.TryParse(gobj.name, out value);
        // Until a type-1 OnSuccess writes the "Actived" key, every click only shows ctccShow.
        if (!PlayerPrefs.HasKey("Actived"))
        {
            ctccShow.gameObject.SetActive(true);
            return ;
        }
        // Names that are not non-negative integers are ignored, and a valid one must index an
        // existing ctccbgLists entry.
        if (isNumber&&value>-1)
        {
            ConfirmWindow.Instance.ShowBuy(this,value,CTCCBillingSDK.Instance.ctccbgLists[value].billingprice,CTCCBillingSDK.Instance.ctccbgLists[value].billingspar );
        }

    }//单个道具被点击事件

    private void AddDiamond()//增加钻石
    {
        // The 5000 grant happens only at newerLead 1, after which sparLabel drops to "0".
        if (WholeControl.Instance.ppdata.newerLead == 1)
        {
            WholeControl.Instance.cds.isClick = true;
            WholeControl.Instance.bub.AddDiamond(5000);
            ShowAddSpar(5000);
            sparLabel.text = "0";
            TalkingDataSDK.Instance.UploadGem_free();
            TDGAVirtualCurrency.OnReward(5000, "Free Get");
        }
    }

    public void ShowAddSpar(float diamond)//显示是否添加钻石
    {
        // Cancelling all pending Invokes restarts the hide timer, so repeated grants keep the
        // label up until two seconds after the last one.
        if(IsInvoking())
        {
            CancelInvoke();
        }
        // A negative amount skips the label update but still schedules the hide.
        if (diamond >= 0)
        {
            sparbg.gameObject.SetActive(true);
            sparbglabel.gameObject.SetActive(true);
            // The text, prefixed with an NGUI colour tag, is only written while the label is
            // active in the hierarchy, which means its parents must be active too.
            if(sparbglabel.gameObject.activeInHierarchy)
            sparbglabel.text = "[50e4ff]+" + diamond;
            string diamondText = ((double)WholeControl.Instance.ppdata.CurrentDiamond).ToString("F");
            showspar.text = diamondText.Substring(0,diamondText.IndexOf('.'));
        }
        Invoke("ChangeState", 2f);
    }
    private void ChangeState()
    {
        sparbg.gameObject.SetActive(false);
        sparbglabel.gameObject.SetActive(false);
    }
    private void ScoreQuery()//积分请求
    {
    }
    private void ScoreCallBack(float score)
    {
        // The displayed total is recomputed from the two SDKs' current points rather than taken
        // from score.
        canSparValue = LimeiSDK.Instance.currScore + AppDMOfferWall.Instance.Point;
        sparLabel.text = canSparValue + string.Empty;
    }
    private void ProductQuery()//道具请求
    {

    }

    private void ExecuteSuccess(int type, float score)//执行成功
    {
        m_productParent.gameObject.SetActive(false);
        float diamond = 0;
        // Types 1 and 2 also reset sparLabel to "0" and type 3 does not. Any other type grants 0
        // and still flashes "+0".
        switch (type)
        {
            case 1:
                {
                    TDGAVirtualCurrency.OnReward(score, "LiMei");
                    diamond = score;
                    sparLabel.text = "0";
                    break;
                }
            case 2:
                {
                    TDGAVirtualCurrency.OnReward(score, "DuoMeng");
                    diamond = score;
                    sparLabel.text = "0";
                    break;
                }
            case 3:
                {
                    TDGAVirtualCurrency.OnReward(score, "App Store");
                    diamond = score;
                    break;
                }
        }

        WholeControl.Instance.bub.AddDiamond(diamond);
        ShowAddSpar(diamond);
    }
    private void OnSuccess(int type,string spar,string propname,string count)//成功时的委托
    {
        switch (type)
        {
            case 0:
                {
                    int temp = -1;
                    // Maps the item name to its index in PropertyCounts, and unknown or empty
                    // names leave the counts unchanged.
                    switch (propname)
                    {
                        case "huojian":
                            temp = 0;
                            break;
                        case "jiguang":
                            temp = 1;
                            break;
                        case "heitong":
                            temp = 2;
                            break;
                        case "hudun":
                            temp = 3;
                            break;
                        case "":
                            temp = -1;
                            break;
                    }
                    if (temp != -1)
                    {
                        // count must parse as an integer, and it is added without a cap.
                        WholeControl.Instance.ppdata.PropertyCounts[temp] += int.Parse(count);
                        WholeControl.Instance.ppdata.PropertyCountSave();
                    }
                    break;
                }
            case 1:
                {
                    // Adds a fixed bundle of 5, 3, 1 and 1 to the four items, each capped at 999:
                    // for example, 997 + 5 becomes 999.
                    WholeControl.Instance.ppdata.PropertyCounts[0] = WholeControl.Instance.ppdata.PropertyCounts[0] + 5 > 999 ? 999 : WholeControl.Instance.ppdata.PropertyCounts[0] + 5;
                    WholeControl.Instance.ppdata.PropertyCounts[1] = WholeControl.Instance.ppdata.PropertyCounts[1] + 3 > 999 ? 999 : WholeControl.Instance.ppdata.PropertyCounts[1] + 3;
                    WholeControl.Instance.ppdata.PropertyCounts[2] = WholeControl.Instance.ppdata.PropertyCounts[2] + 1 > 999 ? 999 : WholeControl.Instance.ppdata.PropertyCounts[2] + 1;
                    WholeControl.Instance.ppdata.PropertyCounts[3] = WholeControl.Instance.ppdata.PropertyCounts[3] + 1 > 999 ? 999 : WholeControl.Instance.ppdata.PropertyCounts[3] + 1;
                    WholeControl.Instance.ppdata.PropertyCountSave();
                    WholeControl.Instance.uamc.activatePanel.gameObject.SetActive(false);
                    // Writing this key removes the block in OnClick for later clicks.
                    PlayerPrefs.SetString("Actived", "ok");
                    break;
                }
            case 2:
                break;
        }
        // Whatever the type, spar is parsed as a float, added as diamonds and flashed.
        WholeControl.Instance.bub.AddDiamond(float.Parse(spar));
        ShowAddSpar(float.Parse(spar));
    }

    private void ExecuteFail(int type)
    {
        switch (type)
        {
            case 1:
                Debug.Log("Li Mei request fail~!");
                break;
            case 2:
                Debug.Log("Domob request fail~!");
                break;
            case 3:
                m_productParent.gameObject.SetActive(false);
                Debug.Log("StoreKit request fail~!");
                break;
        }
    }

    private void ClearProductitem()//清除道具列表
    {
        // Destroy takes effect at the end of the frame, so childCount stays the same during the
        // loop and every child is reached.
        for (int i = 0; i < sparNoProp.transform.childCount; i++)
        {
            Destroy(sparNoProp.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < sparHasProp.transform.childCount; i++)
        {
            Destroy(sparHasProp.transform.GetChild(i).gameObject);
        }
    }
}
/// <summary>
/// Holds one store row's labels and buy button. Init writes the diamond amount and price text, and
/// names the button after id so a click handler can read the id back from the name.
/// </summary>
[System.Serializable]
public class ProductItemScript
{
    public UILabel sparLabel; //购买标签
    public UILabel rmbLabel;//价格标签

    public UIButton buyButton;//购买按钮

    public void Init(int id, string spar, string rmb)
    {
        sparLabel.text = spar;
        rmbLabel.text = rmb;
        buyButton.gameObject.name = id.ToString();
    }

}
