/*
 * Keeps the diamond counters on the main and game screens in step with the saved total, briefly
 * shows a gain label, and swaps sprites and labels between Chinese and English. AddDiamond changes
 * the total, writes it to both counters and schedules ChangeState one second later to hide the
 * gain labels and their frames. Both ChangeLangeuage overloads pick a prefix pair and pass it to
 * CheckAllSprite. CheckAllSprite walks a hierarchy and, for each prefixed sprite, has
 * CheckSpriteAndName look up the renamed sprite in one of the two atlases.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using static CustemType;

public class BaseUIBehaviour : MonoBehaviour
{
    /// <summary>
    /// Searched before startAtlas when a translated sprite name is looked up, so a name found in
    /// both atlases resolves to this one.
    /// </summary>
    public UIAtlas gameAtlas;
    public UIAtlas startAtlas;

    public GameObject checkObj;
    //鑽石
    public UILabel mainDiamond;// 主界面鑽石
    public UILabel gameDiamond;// 游戏界面鑽石
    public UILabel showDiamondmain;// 顯示加減
    public UILabel showDiamondgame;// 顯示加減
    public Animation mainDiaAni;// 鑽石動畫 
    public GameObject gameDiaAni;// 鑽石動畫 

    public GameObject gameRock;

    //底框
    public UISprite mainKuang;
    public UISprite gameKuang;

    public List<UISprite> m_StartPanelSpriteLists = new List<UISprite>();

    void Start()
    {
    }

    void Update()
    {
    }

    #region 鑽石动画
    public void AddDiamond(float value)
    {
        // Any pending ChangeState is cancelled, so a second call within the second restarts the
        // hide timer. The gain label then stays up until one second after the last call.
        if( IsInvoking() )
        {
            CancelInvoke();
        }
        // Negative values (spending) still update the counters and play the animations, but they
        // show no gain label and play no sound.
        if(value >= 0 )
        {
            showDiamondmain.gameObject.SetActive(true);
            mainKuang.gameObject.SetActive(true);
            showDiamondgame.gameObject.SetActive(true);
            gameKuang.gameObject.SetActive (true);
            // The main label wins when both are active in the hierarchy; the game label is written
            // only when the main one sits under an inactive parent.
            if (showDiamondmain.gameObject.activeInHierarchy)
            {
                showDiamondmain.text = "[50e4ff]+" + value.ToString();
            }
            else if (showDiamondgame.gameObject.activeInHierarchy)
            {
                showDiamondgame.text = "[50e4ff]+" + value.ToString();
            }
            WholeControl.Instance.soundControl.PlaySound(29);
        }
        mainDiaAni.Play("buydaoju 1");
        gameDiaAni.animation.Play("buydaoju 1");
        WholeControl.Instance.ppdata.CurrentDiamond += value;
        // Formatted with two decimals in the invariant culture so the separator is '.' on any
        // device locale, then the fraction is cut off: 1234.5 becomes "1234.50" and then "1234".
        string diamondString = ((double)WholeControl.Instance.ppdata.CurrentDiamond).ToString("F", CultureInfo.InvariantCulture);
        diamondString = diamondString.Substring(0, diamondString.IndexOf('.'));
        mainDiamond.text = diamondString;
        gameDiamond.text = diamondString;
        // ChangeState is called by name, so renaming that method stops the gain labels from
        // hiding.
        Invoke("ChangeState", 1f);
    } 

    private void ChangeState()
    {
        showDiamondmain.gameObject.SetActive(false);
        showDiamondgame.gameObject.SetActive(false);
        gameKuang.gameObject.SetActive (false);
        mainKuang.gameObject.SetActive (false);
    }
    #endregion

    /// <summary>
    /// 0 selects Chinese and 1 English. Any other value leaves currentLanguage unchanged and, with
    /// both prefixes empty, changes no sprite but still refreshes every Show_ label.
    /// </summary>
    public void ChangeLangeuage(int language)
    {
        string changeString = string.Empty;
        string headValue = string.Empty;    
        if (language == 0)
        {   
            Localization.instance.currentLanguage = "Chinese";      
            changeString = "cn_";
            headValue = "en_";
        }
        else if(language == 1)
        {          
            Localization.instance.currentLanguage = "English";
            changeString = "en_";
            headValue = "cn_";
        }
       
        // The walk starts at this object's parent, so siblings of this object are translated too.
        CheckAllSprite(this.transform.parent.gameObject, headValue, changeString);
    }

    public void ChangeLangeuage(GameObject parent, int language)
    {
        string changeString = string.Empty;
        string headValue = string.Empty;
        if (language == 0)
        {
            Localization.instance.currentLanguage = "Chinese";
            changeString = "cn_";
            headValue = "en_";
        }
        else if (language == 1)
        {
            Localization.instance.currentLanguage = "English";
            changeString = "en_";
            headValue = "cn_";
        }

        CheckAllSprite(parent, headValue, changeString);
    }

    /// <summary>
    /// Depth first over gobj and all of its children, inactive ones included, because GetChild does
    /// not skip them. A sprite whose name starts with headValue has that three-character prefix
    /// replaced: with "en_" to "cn_", "en_start" becomes "cn_start". A label whose object is named
    /// Show_... takes its text from Localization under that same name.
    /// </summary>
    private void CheckAllSprite(GameObject gobj, string headValue, string changeValue)
    {
        //UISprite
        UISprite sprite = gobj.GetComponent<UISprite>();
        if (sprite != null)
        {
            if (sprite.spriteName.Length >= 3 && sprite.spriteName.Substring(0, 3) == headValue)
            {     
                CheckSpriteAndName(sprite, changeValue + sprite.spriteName.Substring(3));
            }
        }
        //UILabel
        UILabel label = gobj.GetComponent<UILabel>();
        if(label != null)
        {
            if (label.name.StartsWith("Show_"))
            {
                label.text = Localization.instance.Get(label.name);
            }
        }
        //Set Sons
        if( gobj.transform.childCount > 0)
        {
            for( int j=0; j<gobj.transform.childCount; j++)
            {
                CheckAllSprite(gobj.transform.GetChild(j).gameObject, headValue, changeValue);
            }
        }
    }


    /// <summary>
    /// If neither atlas holds the name, the sprite keeps its atlas and old name. On success it is
    /// resized to the new image's native size.
    /// </summary>
    private void CheckSpriteAndName(UISprite uisprite, string name)
    {
        if(gameAtlas.GetSprite(name) != null)
        {
            uisprite.atlas = gameAtlas;
            uisprite.spriteName = name;
            uisprite.MakePixelPerfect();
        }
        else if(startAtlas.GetSprite(name) != null)
        {
            uisprite.atlas = startAtlas;
            uisprite.spriteName = name;
            uisprite.MakePixelPerfect();
        }
    }

   

}
