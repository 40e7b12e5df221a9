/*
 * Tracks an offer-wall point balance and reports query and consume outcomes through callbacks. The
 * component is the static Instance while it is enabled, and from Start on it persists across
 * scenes. The offerWallDid handlers take comma-separated result strings. A check-point result sets
 * Point to total minus consumed and passes it to queryResult. A consume result raises
 * executeSuccess or executeFail, each with type 2. Each check or consume handler sets IsDone and
 * either clears Error or sets a message in it.
 */
using UnityEngine;
using System.Collections;

public class AppDMOfferWall : MonoBehaviour
{
    static string OfferWall = "OfferWall";
    private static string PublisherId = "YOUR_DOMOB_PUBLISHER_ID";

    public delegate void ExecuteAddFail(int type);
    public ExecuteAddFail executeFail;
    public delegate void ExecuteAddSuccess(int type, float score);
    public ExecuteAddSuccess executeSuccess;
    /// <summary>
    /// Holds the score passed to executeSuccess when a consume succeeds.
    /// </summary>
    private float excuteScore;
    public System.Action<float> queryResult;
    public static AppDMOfferWall Instance
    {
        get
        {
            return instance;
        }
    }

    void OnEnable()
    {

        // The first component to be enabled becomes Instance, and later ones leave it unchanged.
        // OnDisable resets it to null.
        if (instance == null)
        {
            instance = this;
        }
    }

    void OnDisable()
    {

        instance = null;
    }


    public float Point
    {
        get;
        private set;
    }

    public bool IsDone
    {
        get;
        private set;
    }

    public string Error
    {
        get;
        private set;
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        // IsDone stays false until a check or consume handler sets it.
        IsDone = false;
    }

    public IEnumerator Init()
    {
        yield return null;
    }
    public void DisplayDMOfferWall()
    {
        // Returns early when the device reports no network reachability.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
    }
    public void ConsumeWithPoint(int point)
    {
    }
    public void CheckPoint()
    {
    }


    public void offerWallDidStartLoad()
    {
        Debug.Log("offerWallDidStartLoad!");
    }

    public void offerWallDidFinishLoad()
    {
        Debug.Log("offerWallDidFinishLoad!");
    }

    public void offerWallDidFailLoadWithError(string error)
    {
        Debug.Log("offerWallDidFailLoadWithError!");
    }

    public void offerWallDidClosed()
    {
        Debug.Log("offer Wall closed!");
    }

    public void offerWallDidFinishCheckPointWithTotalPoint(string adInfo)
    {
        // adInfo:  暂时为 Totalpoint,ConsumedPoint  ；e.g. "23, 11"
        string[] value = adInfo.Split(',');
        // A field that fails to parse stays 0, because TryParse writes 0 on failure. For "23, 11",
        // int.TryParse accepts the leading space, giving 23 and 11, so Point becomes 12.
        int totalPoint = 0;
        int ConsumedPoint = 0;

        int.TryParse(value[0], out totalPoint);
        int.TryParse(value[1], out ConsumedPoint);

        Point = (totalPoint - ConsumedPoint);

        Debug.Log("Point:" + Point);
        IsDone = true;
        Error = null;
        queryResult(Point);
    }

    public void offerWallDidFailCheckPointWithError(string error)
    {
        IsDone = true;
        Error = "check point error ! ";
        Debug.Log("check point :" + Error);
    }

    public void offerWallDidFinishConsumePointWithStatusCode(string adInfo)
    {
        // adInfo：暂时为StatusCode,totalPoint,consumed；e.g 1,23,11
        string[] value = adInfo.Split(',');
        // For "1,23,11" the state is 1, which counts as success, and 2 means not enough points.
        // Any other state, including 0 from an unparsable field, is treated as an unknown error.
        int state = 0;
        int totalPoint = 0;
        int consumed = 0;
        int.TryParse(value[0], out state);
        int.TryParse(value[1], out totalPoint);
        int.TryParse(value[2], out consumed);

        Debug.Log("state:" + state + " totalPoint:" + totalPoint + " consumed:" + consumed);

        switch (state)
        {
            case 1:

                Debug.Log("consume sucess!");
                Error = null;
                executeSuccess(2, excuteScore);
                // After a successful consume the balance is reset to 0, not recomputed from
                // totalPoint and consumed.
                Point = 0;
                break;
            case 2:
                Debug.Log("not enough point!");
                Error = "not enough point!";
                executeFail(2);

                break;
            default:
                Debug.Log("consume unknow error!");
                Error = "consume unknow error!";
                executeFail(2);
                break;

        }
        IsDone = true;
    }

    public void offerWallDidFailConsumePointWithError(string error)
    {
        IsDone = true;
        Error = "consume point error ! ";
        executeFail(2);
        Debug.Log("consume point:" + Error);
    }


    public static AppDMOfferWall GetObjectInScene()
    {
        // Finds the object by the "dmofferwall" tag and returns null when no object has that tag.
        // GetComponent can still yield null if the tagged object lacks this component.
        GameObject go = GameObject.FindGameObjectWithTag("dmofferwall");
        if (go == null)
        {
            return null;
        }
        return go.GetComponent<AppDMOfferWall>();
    }

    private static AppDMOfferWall instance;

}
