/*
 * Starts TalkingData analytics and sends named game events through it. Awake takes the app id from
 * StatisticsID and the channel id from the ChannelID node of the packaged ChannelID.xml, then
 * keeps the object across scenes. Start enables verbose logging, begins the session with those
 * ids, and sets the account to the device id, which it also stores in StatisticsID.deviceID. Most
 * Upload methods map a game value to a fixed event id and label and send them through UploadData;
 * a value with no matching case sends nothing. OnDestroy ends the session.
 */
using UnityEngine;
using System.Collections.Generic;

public class TalkingDataSDK : MonoBehaviour
{

    public string YourAppID;
    public string YourChannelID;
    private static TalkingDataSDK instance = null;
    /// <summary>
    /// Reused for every event. UploadData clears it first, so each event carries exactly one
    /// key-value pair.
    /// </summary>
    private Dictionary<string, object> dic = new Dictionary<string, object>();

    public static TalkingDataSDK Instance
    {
        get
        {
            return instance;
        }
    }
    void OnEnable()
    {

        // The first component to be enabled becomes Instance, and OnDisable resets it to null.
        if (instance == null)
        {
            instance = this;
        }
    }

    void OnDisable()
    {

        instance = null;
    }

    void Awake()
    {
        // The ids are filled here in Awake because Start passes them to TalkingDataGA.OnStart.
        YourAppID = StatisticsID.TALKINGDATA_APP_ID;
        YourChannelID = LoadChannelID.Instance.Loadchannelid("ChannelID", "ChannelID");

        DontDestroyOnLoad(this.gameObject);
    }

    // Use this for initialization
    void Start()
    {
        //开启详细日志
        TalkingDataGA.SetVerboseLogEnabled();
        //初始化
        TalkingDataGA.OnStart(YourAppID, YourChannelID);
        Debug.Log("TalkingData Set Account");
        // The device id is read only after OnStart, and the account is then set from it.
        StatisticsID.deviceID = TalkingDataGA.GetDeviceId();
        TDGAAccount.SetAccount(StatisticsID.deviceID);

    }

    /// <summary>
    /// Because DontDestroyOnLoad keeps this object through scene changes, this runs only when it is
    /// explicitly destroyed or the application exits.
    /// </summary>
    void OnDestroy()
    {
        //shutdown
        TalkingDataGA.OnEnd();
    }

    //统计链接函数
    public void UploadData(string eventId, string value)
    {

        // The event id also serves as the parameter key. For example, UploadData("help", label)
        // sends event help with parameters {help: label}.
        dic.Clear();
        dic.Add(eventId, value);
        TalkingDataGA.OnEvent(eventId, dic);
    }
    //购买水晶统计函数
    public void UploadSparEvent(string id)
    {

        // Only the six StatisticsID product ids are reported, and each event id encodes a crystal
        // amount. For example, crystal_03_alvara becomes 440000_buy.
        switch (id)
        {
            case "crystal_01_alvara":
                UploadData("100000_buy", "购买水晶100000（成功购买）");
                break;
            case "crystal_02_alvara":
                UploadData("210000_buy", "购买水晶210000");
                break;
            case "crystal_03_alvara":
                UploadData("440000_buy", "购买水晶440000");
                break;
            case "crystal_04_alvara":
                UploadData("960000_buy", "购买水晶960000");
                break;
            case "crystal_05_alvara":
                UploadData("2200000_buy", "购买水晶2200000");
                break;
            case "crystal_06_alvara":
                UploadData("7200000_buy", "购买水晶7200000");
                break;
        }

    }
    //积分墙统计函数
    public void UploadAdWall(string value)
    {
        // Uses an exact string match, so any other value sends nothing.
        if (value == "duomeng")
        {
            UploadData("duomeng_click", "进入积分墙-多盟");
        }
        else if (value == "limei")
        {
            UploadData("limei_click", "进入积分墙-力美");
        }
    }
    //统计免费水晶
    public void UploadGem_free()
    {
        UploadData("gem_free", "成功领取免费水晶");
    }
    //统计新手礼包领取
    public void UploadNewbie()
    {
        UploadData("Newbie", "通过新手引导");
    }
    //统计关卡
    public void UploadStage(int value)
    {
        // Only these stages are reported: 1, 3, 5, 7, 10, 13, 15, 17, 20, 23 and every stage from
        // 25 to 30. Stage 2, for example, sends nothing.
        switch (value)
        {
            case 1:
                UploadData("stage_1", "关卡1");
                break;
            case 3:
                UploadData("stage_3", "关卡3");
                break;
            case 5:
                UploadData("stage_5", "关卡5");
                break;
            case 7:
                UploadData("stage_7", "关卡7");
                break;
            case 10:
                UploadData("stage_10", "关卡10");
                break;
            case 13:
                UploadData("stage_13", "关卡13");
                break;
            case 15:
                UploadData("stage_15", "关卡15");
                break;
            case 17:
                UploadData("stage_17", "关卡17");
                break;
            case 20:
                UploadData("stage_20", "关卡20");
                break;
            case 23:
                UploadData("stage_23", "关卡23");
                break;
            case 25:
                UploadData("stage_25", "关卡25");
                break;
            case 26:
                UploadData("stage_26", "关卡26");
                break;
            case 27:
                UploadData("stage_27", "关卡27");
                break;
            case 28:
                UploadData("stage_28", "关卡28");
                break;
            case 29:
                UploadData("stage_29", "关卡29");
                break;
            case 30:
                UploadData("stage_30", "关卡30");
                break;

        }
    }
    //统计道具
    public void UploadProperty(int propid)
    {
        // Id 0 sends the same Newbie event as UploadNewbie. Id 1 sends laser_use, 2 sends hole_use
        // and 3 sends shield_use.
        switch (propid)
        {
            case 0:
                UploadData("Newbie", "通过新手引导");
                break;
            case 1:
                UploadData("laser_use", "使用激光");
                break;
            case 3:
                UploadData("shield_use", "使用护盾");
                break;
            case 2:
                UploadData("hole_use", "使用黑洞");
                break;

        }
    }
    //统计建造飞机
    public void UploadShip(int id)
    {
        // Ids 0 to 5 share one formula that shifts the id by one, so id 2 sends build_3 with a
        // ship-3 label. Any other id sends nothing.
        switch (id)
        {
            case 0:
                UploadData("build_" + (id + 1), "建造" + (id + 1) + "号机");
                break;
            case 1:
                UploadData("build_" + (id + 1), "建造" + (id + 1) + "号机");
                break;
            case 2:
                UploadData("build_" + (id + 1), "建造" + (id + 1) + "号机");
                break;
            case 3:
                UploadData("build_" + (id + 1), "建造" + (id + 1) + "号机");
                break;
            case 4:
                UploadData("build_" + (id + 1), "建造" + (id + 1) + "号机");
                break;
            case 5:
                UploadData("build_" + (id + 1), "建造" + (id + 1) + "号机");
                break;
        }
    }

    //统计资源速度等级提升
    public void UploadRockSpeed(int id)
    {


        // Only ids 9 to 14 are reported, as levels 10 to 15; for example, id 9 sends recovery_10.
        switch (id)
        {
            case 9:
                UploadData("recovery_" + (id + 1), "资源速度升级_" + (id + 1) + "级");
                break;
            case 10:
                UploadData("recovery_" + (id + 1), "资源速度升级_" + (id + 1) + "级");
                break;
            case 11:
                UploadData("recovery_" + (id + 1), "资源速度升级_" + (id + 1) + "级");
                break;
            case 12:
                UploadData("recovery_" + (id + 1), "资源速度升级_" + (id + 1) + "级");
                break;
            case 13:
                UploadData("recovery_" + (id + 1), "资源速度升级_" + (id + 1) + "级");
                break;
            case 14:
                UploadData("recovery_" + (id + 1), "资源速度升级_" + (id + 1) + "级");
                break;
        }
    }

    //统计资源容量等级提升
    public void UploadRockVolume(int id)
    {

        // Only ids 9 to 14 are reported, as levels 10 to 15; for example, id 12 sends capacity_13.
        switch (id)
        {
            case 9:
                UploadData("capacity_" + (id + 1), "资源容量升级_" + (id + 1) + "级");
                break;
            case 10:
                UploadData("capacity_" + (id + 1), "资源容量升级_" + (id + 1) + "级");
                break;
            case 11:
                UploadData("capacity_" + (id + 1), "资源容量升级_" + (id + 1) + "级");
                break;
            case 12:
                UploadData("capacity_" + (id + 1), "资源容量升级_" + (id + 1) + "级");
                break;
            case 13:
                UploadData("capacity_" + (id + 1), "资源容量升级_" + (id + 1) + "级");
                break;
            case 14:
                UploadData("capacity_" + (id + 1), "资源容量升级_" + (id + 1) + "级");
                break;
        }
    }

    //统计飞机等级提升
    public void UploadShipLevel(int id, int level)
    {


        // Only levels 4 and 9 are reported, as levels 5 and 10. Both id and level are shifted by
        // one, so id 0 at level 4 sends fight1_5.
        switch (level)
        {
            case 4:
                UploadData("fight" + (id + 1).ToString() + "_" + (level + 1), (id + 1) + "号机升级_" + (level + 1) + "级");
                break;
            case 9:
                UploadData("fight" + (id + 1).ToString() + "_" + (level + 1), (id + 1) + "号机升级_" + (level + 1) + "级");
                break;
        }
    }

    //统计道具等级提升
    public void UploadPropertyLevel(int id, int level)
    {

        // Only level 4 is reported, as level 5. Ids 0, 1, 2 and 3 map to missile, laser, hole and
        // shield in that order.
        if (level == 4)
        {
            switch (id)
            {
                case 0:
                    UploadData("missile_5", "导弹升级_5级");
                    break;
                case 1:
                    UploadData("laser_5", "激光升级_5级");
                    break;
                case 2:
                    UploadData("hole_5", "黑洞升级_5级");
                    break;
                case 3:
                    UploadData("shield_5", "护盾升级_5级");
                    break;
            }
        }
    }

    //统计点击帮助
    public void UploadHelp()
    {
        UploadData("help", "帮助界面查看");
    }
}
