/*
 * Holds an ad-wall score and reports query and reduce results through callbacks, registering
 * itself as the static Instance while it is enabled. ImmobViewQueryScore takes the first
 * comma-separated field as the score, stores it in currScore and passes it to queryResult.
 * ImmobViewReduceScore reads the first field as a status: 1 raises executeSuccess with type 1 and
 * resets currScore to 0, and any other value raises executeFail with type 1.
 */
using UnityEngine;

public class LimeiSDK : MonoBehaviour
{

    static string Banner = "Banner";
    static string AdWall = "AdWall";
    static string FullScreen = "FullScreen";
    static string Interstitial = "Interstitial";

    private static string BannerAdId = "YOUR_LIMEI_BANNER_AD_ID";
    private static string AdWallAdId = "YOUR_LIMEI_ADWALL_AD_ID";
    private static string FullScreenAdId = "YOUR_LIMEI_FULLSCREEN_AD_ID";
    private static string InterstitialAdId = "YOUR_LIMEI_INTERSTITIAL_AD_ID";

    private int AdType;

    private string labelString = "Click The Button";
    public delegate void ExecuteAddFail(int type);
    public ExecuteAddFail executeFail;
    public delegate void ExecuteAddSuccess(int type, float score);
    public ExecuteAddSuccess executeSuccess;
    private float excuteScore;
    public float currScore = 0;

    public System.Action<float> queryResult;


    public static LimeiSDK Instance
    {
        get
        {
            return instance;
        }
    }
    void OnEnable()
    {

        // The first component to be enabled claims Instance, and OnDisable sets it back to null.
        if (instance == null)
        {
            instance = this;
        }
    }

    void OnDisable()
    {

        instance = null;
    }


    void Start()
    {


    }

    void Update()
    {

    }

    public void OpenAdWall()
    {


    }

    public void ScoreQuery()
    {
    }
    public void ScoreSubstract()
    {
    }

    public void ImmobViewDidReceiveAd(string adunitID)
    {
    }


    public void ImmobOnDismissScreen(string adunitID)
    {
        // This is the only place labelString is written, and it records the last dismissed ad unit
        // id.
        labelString = "ImmobOnDismissScreen " + adunitID;
    }

    public void ImmobOnPresentScreen()
    {
    }


    // 返回积分墙中的score
    public void ImmobViewQueryScore(string adInfo)
    {
        string[] values = adInfo.Split(',');
        string value = values[0];
        Debug.Log("LiMei Current Score: " + value);

        // float.Parse throws on a non-numeric field, unlike the TryParse used for the reduce
        // status. For example, "15,x" gives 15.
        currScore = float.Parse(value);
        queryResult(currScore);
    }
    //　积分兑换是否成功的回到函数
    public void ImmobViewReduceScore(string adInfo)
    {
        string[] values = adInfo.Split(',');
        string value = values[0];

        int state = 0;
        // An unparsable status becomes 0 and therefore goes to executeFail.
        int.TryParse(value, out state);
        if (state == 1)
        {
            executeSuccess(1, excuteScore);

            currScore = 0;
        }
        else
        {
            executeFail(1);
        }

    }

    private static LimeiSDK instance;

}
