/*
 * Holds static identifiers shared by the analytics and billing code. deviceID is assigned by
 * TalkingDataSDK when it starts.
 */
using UnityEngine;

public class StatisticsID 
{
    public static string deviceID = string.Empty;

    public static readonly string ALVARA_GAME_ID = "YOUR_ALVARA_GAME_ID";

    public static readonly string TALKINGDATA_APP_ID = "YOUR_TALKINGDATA_APP_ID";

    public static readonly string CHANNEL_ID = "zy005";
    public static readonly string ALVARA_CHANNEL_ID = "zy005";

    /// <summary>
    /// These six product ids are the only ones that UploadSparEvent turns into purchase events.
    /// </summary>
    public static string[] PRODUCTIDENTIFIERS = new string[] { 
        "crystal_01_alvara",
       "crystal_02_alvara",
       "crystal_03_alvara",
       "crystal_04_alvara",
       "crystal_05_alvara",
       "crystal_06_alvara"};

    public static readonly string DOMODPUBLISHID = "YOUR_DOMOB_PUBLISHER_ID";
    public static readonly string LIMEIPUBLISHID = "YOUR_LIMEI_ADWALL_AD_ID";
    public static readonly string APP_ID = "YOUR_APP_ID";

}
