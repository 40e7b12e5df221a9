/*
 * Handles the start panel's buttons. Starting the game takes a separate route at newerLead 0, and
 * the more-games button opens an external page.
 */
using UnityEngine;
using System.Collections;//导入系统库

public class StartPanelBehaviour : MonoBehaviour{


    public GameObject moreGame;//更多游戏按钮
    void Start()
    {
    }
    void Update()
    {
    }
    private void StartGame()//确认开始冒险
    {
        // At newerLead 0, bgsc runs StartPropress1. At any other value it runs StartProgress0, and
        // the upgrade panel opens.
        if (WholeControl.Instance.ppdata.newerLead == 0)
        {
            WholeControl.Instance.bgsc.StartPropress1();
        }
        else
        {
            WholeControl.Instance.bgsc.StartProgress0();

            WholeControl.Instance.uamc.StarToUpgradePanel();
        }
    }
    private void OpenMoreGame()//打开更多游戏
    {
        Application.OpenURL("http://wapgame.189.cn");
    }
    private void GradeMark()//动画评分
    {
    }



}
