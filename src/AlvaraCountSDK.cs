using UnityEngine;

public class AlvaraCountSDK : MonoBehaviour
{
    #region Methods (4);

    // Private Methods (4);

    private void OnApplicationPause(bool paused)
    {
        if (!paused)
        {
            AlvaraCountAndroid.Instance.onStartSession();
        }
        else
        {
            AlvaraCountAndroid.Instance.onEndSession();
        }
    }

    private void OnApplicationQuit()
    {
        AlvaraCountAndroid.Instance.onEndSession();
    }

    // Use this for initialization
    private void Start()
    {
#if UNITY_ANDROID
        AlvaraCountAndroid.Instance.onStartSession();
#endif
    }

    // Update is called once per frame
    private void Update()
    {
    }

    #endregion Methods
}
