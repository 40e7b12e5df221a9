/*
 * Runs the full-screen loading transitions between the start, upgrade and game screens, and keeps
 * the three screen music tracks at the global volume. A public StartPropressN call fades the
 * background in, zeroes the progress slider and sets bgtype, and from then on Update drives the
 * transition. Update fades out the outgoing track and waits until the background is fully opaque.
 * It then stops that track, runs the matching private StartProgressesN once and eases the slider
 * towards 1. Past 0.9 it fades the background out, sets bgtype back to other and starts the next
 * track, with progressState as the shared step counter.
 */
using UnityEngine;
using static CustemType;

public class BgStateControl : MonoBehaviour
{
    /// <summary>
    /// other means no transition is running; Update acts on every other value each frame.
    /// </summary>
    public BgStateType bgtype = BgStateType.other;
    /// <summary>
    /// 背景图
    /// </summary>
    public UISprite m_BG;
    /// <summary>
    /// 白色背景图
    /// </summary>
    public UISprite m_GBWhie;
    public GameObject m_UISliderParent;
    public UISlider m_UISlider;
    public UIAnimationControl uac;
    /// <summary>
    /// 0 until the background is opaque and the load step has run, then 1 while the slider fills;
    /// set back to 0 when each transition ends.
    /// </summary>
    public int progressState = 0;

    public AudioSource startPanelSource;
    public AudioSource upgradePanelSource;
    public AudioSource gamePanelSource;
    public UIPanel startPanel;
    public UIPanel upgradePanel;
    public UIPanel gamePanel;

    // Use this for initialization
    void Start()
    {
        startPanelSource.Play();
    }

    //主界面用到的 0 到 1
    public void StartProgress0()
    {
        
        // Transition from the main screen; the load step and the music handoff follow in Update
        // under progress0.
        m_BG.gameObject.SetActive(true);
        TweenAlpha.Begin(m_BG.gameObject, 0.5f, 1);
        bgtype = BgStateType.progress0;
        // The slider must start at 0, because Update ends the transition as soon as the value
        // exceeds 0.9. A value left over from the previous run would end this one on its first
        // frame.
        m_UISlider.sliderValue = 0f;
    }
    /// <summary>
    /// Load step for progress0, run once the background covers the screen. It shows the slider,
    /// hides spbs, calls InitData and, when newerLead is 0, calls SelectPanelGo on uac.
    /// </summary>
    private void StartProgresses0()
    {
        m_UISliderParent.SetActive(true);
        WholeControl.Instance.spbs.gameObject.SetActive(false);
        WholeControl.Instance.InitData();
        if (WholeControl.Instance.ppdata.newerLead == 0)
        {
           uac.SelectPanelGo();
        }
    }

    //升级界面 0 到 1
    public void StartPropress1()
    {
        m_BG.gameObject.SetActive(true);
        TweenAlpha.Begin(m_BG.gameObject, .5f, 1);
        bgtype = BgStateType.progress1;
        m_UISlider.sliderValue = 0f;

    }
    /// <summary>
    /// Load step for progress1. The game is stopped only when uac reports the game UI as current,
    /// and InitGame runs after that stop.
    /// </summary>
    private void StartProgresses1()
    {
        startPanelSource.Stop();
        m_GBWhie.gameObject.SetActive(false);
        WholeControl.Instance.spbs.gameObject.SetActive(false);
        m_UISliderParent.SetActive(true);

        if(uac.currUIType == UIType.gameUI)
        {
            WholeControl.Instance.Stop();
        }
        //游戏界面做的部分：
        WholeControl.Instance.InitGame();

    }

    //游戏界面到升级界面
    public void StartPropress2()
    {
        m_BG.gameObject.SetActive(true);
        TweenAlpha.Begin(m_BG.gameObject, .5f, 1);
        m_UISlider.sliderValue = 0f;

        bgtype = BgStateType.progress2;
    }
    /// <summary>
    /// Load step for progress2: stops the game before InitData, then has uac switch from the game
    /// screen to the upgrade screen.
    /// </summary>
    private void StartProgresses2()
    {
        m_UISliderParent.SetActive(true);
        WholeControl.Instance.Stop();
        WholeControl.Instance.InitData();
        uac.GameToUpgradeGo();
    }

    //游戏界面到军舰界面
    public void StartPropress3()
    {
        m_BG.gameObject.SetActive(true);
        TweenAlpha.Begin(m_BG.gameObject, .5f, 1);
        m_UISlider.sliderValue = 0f;

        bgtype = BgStateType.progress3;
    }
    /// <summary>
    /// Load step for progress3: hides uatc and shows spbs while the opaque background covers the
    /// swap.
    /// </summary>
    private void StartProgresses3()
    {
        m_GBWhie.gameObject.SetActive(false);
        m_UISliderParent.SetActive(true);
        WholeControl.Instance.uatc.gameObject.SetActive(false);
        WholeControl.Instance.spbs.gameObject.SetActive(true);
    }


    /// <summary>
    /// Unlike the other transitions, this one skips the fade-in and the opacity wait. The
    /// background is set to opaque black at once and ReStart runs immediately, so Update only has
    /// to fill the slider.
    /// </summary>
    public void StartPropress4()
    {
        m_BG.gameObject.SetActive(true);
        m_BG.color = Color.black;
        m_UISlider.sliderValue = 0f;
        bgtype = BgStateType.progress4;
        m_UISliderParent.SetActive(true);
        WholeControl.Instance.ReStart();
    }
    /// <summary>
    /// Outside a transition all three music sources follow the global music volume every frame;
    /// during one they are left alone, so the fade-outs in the progress cases below carry on from
    /// frame to frame.
    /// </summary>
    void Update()
    {
        if (bgtype == BgStateType.other)
        {
            startPanelSource.volume = WholeControl.Instance.musicValue;
            upgradePanelSource.volume = WholeControl.Instance.musicValue;
            gamePanelSource.volume = WholeControl.Instance.musicValue;
        }
        switch (bgtype)
        { 
            case BgStateType.progress0:
                if (progressState == 0)
                {
                    // Exact comparison: the step waits until the 0.5 s alpha tween started by
                    // StartProgress0 has reached 1.
                    if (m_BG.color.a == 1)
                    {
                        startPanelSource.Stop();
                        StartProgresses0();
                        progressState++;
                    }
                }
                if (progressState == 1)
                {
                    // Each frame closes 2*deltaTime of the gap to 1, so the remaining gap shrinks
                    // roughly like e^(-2t). It drops below 0.1 after about 1.15 s, or around 68
                    // frames at 60 fps.
                    m_UISlider.sliderValue = Mathf.Lerp(m_UISlider.sliderValue, 1, Time.deltaTime * 2);

                }
                if (m_UISlider.sliderValue > 0.9f)
                {
                    bgtype = BgStateType.other;
                    m_UISliderParent.SetActive(false);
                    TweenAlpha.Begin(m_BG.gameObject, .5f, 0);
                    m_GBWhie.gameObject.SetActive(true);
                    progressState = 0;
                    // Set here so the new track starts at the global level instead of waiting for
                    // the next frame's volume sync.
                    upgradePanelSource.volume = WholeControl.Instance.musicValue;
                    upgradePanelSource.Play();
                }
                break;
            case BgStateType.progress1:
                //放层音效
                upgradePanelSource.volume -= Time.deltaTime * 2;
                if (progressState == 0)
                {
                    if (m_BG.color.a == 1)
                    {
                        upgradePanelSource.Stop();
                        StartProgresses1();
                        progressState++;
                    }
                }
                if (progressState == 1)
                {
                    m_UISlider.sliderValue = Mathf.Lerp(m_UISlider.sliderValue, 1, Time.deltaTime * 2);
                }
                if (m_UISlider.sliderValue > 0.9f)
                {
                    bgtype = BgStateType.other;
                    m_UISliderParent.SetActive(false);
                    TweenAlpha.Begin(m_BG.gameObject, .5f, 0);

                    // The game screen is brought up only after loading has finished, while the
                    // background fades out.
                    uac.GameStartGo();
                    progressState = 0;
                    gamePanelSource.volume = WholeControl.Instance.musicValue;
                    gamePanelSource.Play();
                }
                break;
            case BgStateType.progress2:
                //放层音效
                gamePanelSource.volume -= Time.deltaTime * 2;
                if (progressState == 0)
                {
                    if (m_BG.color.a == 1)
                    {
                        gamePanelSource.Stop();
                        StartProgresses2();
                        progressState++;
                    }
                }
                if (progressState == 1)
                {
                    m_UISlider.sliderValue = Mathf.Lerp(m_UISlider.sliderValue, 1, Time.deltaTime * 2);
                }
                if (m_UISlider.sliderValue > 0.9f)
                {
                    // Hides GameSprite150 on uamc when the return to the upgrade screen completes.
                    WholeControl.Instance.uamc.GameSprite150.gameObject.SetActive(false);
                    bgtype = BgStateType.other;
                    m_UISliderParent.SetActive(false);
                    TweenAlpha.Begin(m_BG.gameObject, .5f, 0);
                    m_GBWhie.gameObject.SetActive(true);
                    progressState = 0;
                    upgradePanelSource.volume = WholeControl.Instance.musicValue;
                    upgradePanelSource.Play();
                }
                break;
            case BgStateType.progress3:
                //放层音效
                upgradePanelSource.volume -= Time.deltaTime * 2;
                if (progressState == 0)
                {
                    if (m_BG.color.a == 1)
                    {
                        upgradePanelSource.Stop();
                        StartProgresses3();
                        progressState++;
                    }
                }
                if (progressState == 1)
                {
                    m_UISlider.sliderValue = Mathf.Lerp(m_UISlider.sliderValue, 1, Time.deltaTime * 2);

                }
                if (m_UISlider.sliderValue > 0.9f)
                {
                    bgtype = BgStateType.other;
                    m_UISliderParent.SetActive(false);
                    TweenAlpha.Begin(m_BG.gameObject, .5f, 0);
                    progressState = 0;
                    startPanelSource.volume = WholeControl.Instance.musicValue;
                    startPanelSource.Play();
                }
                break;
            case BgStateType.progress4:
                // No progressState gate here: ReStart already ran in StartPropress4, so the slider
                // fills from the first frame.
                m_UISlider.sliderValue = Mathf.Lerp(m_UISlider.sliderValue, 1, Time.deltaTime * 2);
                if (m_UISlider.sliderValue > 0.9f)
                {
                    bgtype = BgStateType.other;
                    m_UISliderParent.SetActive(false);

                    // Plays the TweenAlpha already on the background instead of starting a new
                    // fade to 0, then starts the game.
                    m_BG.GetComponent<TweenAlpha>().Play(true);
                    WholeControl.Instance.GameStart();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Deactivates the background only once its TweenAlpha reports alpha 0. The tween is reset and
    /// disabled first, so a later Play begins from its start.
    /// </summary>
    private void SetBGActive()
    {
        if (m_BG.GetComponent<TweenAlpha>().alpha == 0)
        {
            m_BG.GetComponent<TweenAlpha>().Reset();
            m_BG.GetComponent<TweenAlpha>().enabled = false;
            m_BG.gameObject.SetActive(false);
            
        }
    }

}
