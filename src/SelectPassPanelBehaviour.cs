/*
 * Builds and drives the level-select list. Init adds one star button per unlocked level, up to 30,
 * selects the newest one and starts an animated scroll. Update runs that scroll to the end and may
 * then show the new-player guide. Clicks move the selection and write the chosen level index to
 * WholeControl.currGameLevelId. The static Instance is set only while the panel is enabled, and
 * calling Clear before Init makes Init rebuild every button.
 */
using UnityEngine;
using System.Collections;//导入系统库
using System.Collections.Generic;
public class SelectPassPanelBehaviour : MonoBehaviour {

    static SelectPassPanelBehaviour instance;//创建实例
    public static SelectPassPanelBehaviour Instance { get { return instance; } }

    public GameObject selectEffectSprite;//特效
    public List<GameObject> allLevelButton = new List<GameObject>();//创建关卡的列表

    public UILabel showLevelName;//展示的关卡名
    public UILabel confirmShowLevelName;//确认按钮上显示的关卡名
    public UIGrid m_UIGrid;//星星按钮的集合
    public UIScrollBar m_UIScrollBar;//关卡列表的滚动条

    public GameObject gameElement;
    int activeState = 0;
    bool isPlayFunction = false;
    public GameObject m_SelectItem;//选中的按钮

    public GameObject newerLead;//新手指引

    /// <summary>
    /// Parses the 0-based level index stored as the selected button's listener parameter.
    /// </summary>
    public int currSelectLevel
    {
        get { return int.Parse(m_SelectItem.GetComponent<UIEventListener>().parameter.ToString()); }
    }

    void OnEnable()
    {
        instance = this;//第一次启动时实列化
    }



    void OnDisable()
    {
        instance = null;
    }
	// Use this for initialization
	void Start () {

    }

    public void Init()//读取所有关卡
    {
        m_UIScrollBar.scrollValue = 0;//显示从0开始
        // Starting at the current button count means a repeated Init only adds levels unlocked
        // since the last call. For example, with CurrentGameLevel 3 and no buttons, it creates
        // buttons named "0", "1" and "2", whose items show levels 1–3.
        for (int i = allLevelButton.Count; i < WholeControl.Instance.ppdata.CurrentGameLevel; i++)
        {
            if (i < 30)
            {
                LevelStarItemScript item = InstantiateLevelItem();
                item.gameObject.name = i + string.Empty;
                item.Init(i + 1, "star_" + (i + 1), "cn_" + (i + 1));
                UIEventListener listener = UIEventListener.Get(item.gameObject);
                listener.onClick += OnItemPress;
                listener.parameter = i + string.Empty;
                allLevelButton.Add(item.gameObject);
                item.Select(false);
            }
        }

        for (int i = 0; i < allLevelButton.Count; i++)
        {
            allLevelButton[i].GetComponent<LevelStarItemScript>().Select(false);
        }
        m_UIGrid.repositionNow = true;
        // This needs at least one button in the list, so CurrentGameLevel must be at least 1 on
        // the first call. The last button, the highest unlocked level, becomes the selection.
        allLevelButton[allLevelButton.Count - 1].GetComponent<LevelStarItemScript>().Select(true);
        m_SelectItem = allLevelButton[allLevelButton.Count - 1];
        SrollToMaxByTime();
        //改变语言
        WholeControl.Instance.bub.ChangeLangeuage(m_UIGrid.gameObject, WholeControl.Instance.language);
        //新手指引是否激活
        if (WholeControl.Instance.ppdata.newerLead != 2)
        {
            // The guide is hidden unless newerLead is 2, and in that case Update shows it once the
            // scroll has finished.
            newerLead.SetActive(false);
        }
        WholeControl.Instance.currGameLevelId = int.Parse(m_SelectItem.GetComponent<UIEventListener>().parameter.ToString());
    }
    public void Clear()//清除关卡按钮
    {
        for (int i = 0; i < allLevelButton.Count; i++)
        {
            Destroy(allLevelButton[i]);
        }
        // Emptying the list makes the next Init start again from index 0.
        allLevelButton.Clear();
    }
    private void OnItemPress(GameObject gobj)//判断框架
    {
        if (gobj != m_SelectItem)
        {
            m_SelectItem.GetComponent<LevelStarItemScript>().Select(false); 
            gobj.GetComponent<LevelStarItemScript>().Select(true);
            m_SelectItem = gobj;
            //更改当前的的关卡ID
            WholeControl.Instance.currGameLevelId = int.Parse(m_SelectItem.GetComponent<UIEventListener>().parameter.ToString());

        }
    }
    private LevelStarItemScript InstantiateLevelItem()//实列化一个星星关卡
    {
        GameObject item = (GameObject)Instantiate(Resources.Load("Prefabs/UI/StarItem"), Vector3.zero, Quaternion.identity);
        // Local scale and position are reset after parenting so the item sits at unit scale at the
        // grid origin, and the grid's reposition then places it.
        item.transform.parent = m_UIGrid.transform;
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        return item.GetComponent<LevelStarItemScript>();
    }

    #region 延时修改滚动条的值
    /// <summary>
    /// The scrolling itself happens in Update over the following frames.
    /// </summary>
    public void SrollToMaxByTime()
    {
        activeState = 0;
        isPlayFunction = true;
    }

    #endregion

    private void ClickButton()//按钮单机事件
    {
        if (WholeControl.Instance.ppdata.newerLead == 2)
        {
            // Moves newerLead from 2 to 3, so later Inits and scrolls no longer show the guide.
            WholeControl.Instance.ppdata.newerLead += 1;
        }
        newerLead.SetActive(false);
    }
    private void ActiveGame()
    {
        WholeControl.Instance.ActiveGame();
    }

    void Update()
    {
        if (isPlayFunction)
        {
            switch (activeState)
            {
                case -1: break;
                case 0:
                    {
                        // Adds 2 per second, so a scroll from 0 reaches 1 in half a second.
                        m_UIScrollBar.scrollValue += Time.deltaTime * 2;
                        if (m_UIScrollBar.scrollValue >= 1)
                        {
                            activeState = -1;
                            isPlayFunction = false;
                            if (WholeControl.Instance.ppdata.newerLead == 2)
                            {
                                newerLead.SetActive(true);
                                // Moves the shared slss object under the guide at 4×4 scale, turns
                                // it on and starts it at the local position of the guide's child
                                // "0".
                                WholeControl.Instance.ums.slss.gameObject.transform.parent = newerLead.transform;
                                WholeControl.Instance.ums.slss.gameObject.transform.localScale =
                                    new Vector3(4,4,1f);
                                WholeControl.Instance.ums.slss.gameObject.gameObject.SetActive(true);
                                WholeControl.Instance.ums.slss.Init(newerLead.transform.FindChild("0").transform.localPosition, 0.3f,newerLead);
                            }
                        }
                        break;
                    }
            }
        }
    }
}
