/*
 * Fills the detail panel for one of four items. Init looks up the item's info for its current
 * entry in the global data, writes its stats, every owned count and the diamond total into the
 * labels, and switches the upgrade controls. UpdateCount later refreshes a single count and the
 * diamond total after a purchase. Init also stores the looked-up info in the pti field.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PropertyClass
{
    //Set Infomation
    public ProptyInfo pti;
    //Asset
    public UILabel level;
    public UILabel maxCount;
    public UILabel area;
    public UILabel power;
    public UILabel continueTime;
    public UILabel price;
    public UILabel upgrade;
    public UISprite showSprite;
    public UILabel infomation;

    public UILabel diamond;
    public UISprite upgradeLabel;
    public UISprite upgrademaxlv;
    public UISprite diamondSprite;
    [SerializeField]
    public List<UILabel> counts = new List<UILabel>();

    public UIButton upgradeButton;
    #region PaneAciton
    public void Init(int selectID, Vector3 Pos,bool isMove)
    {
        // The outer key is the item ID as a string and the inner index is that item's
        // CurrentPropertys entry, so ID 2 with entry 3 reads allProptyInfo["2"][3]. This local
        // hides the pti field until the last line of Init.
        ProptyInfo pti = WholeControl.Instance.proptyData.allProptyInfo[selectID.ToString()][WholeControl.Instance.ppdata.CurrentPropertys[selectID]];
        level.text = pti.level.ToString();
        maxCount.text = pti.holdCount.ToString();
        power.text = pti.power.ToString();
        // The value ends up with two decimal places, so 1.5 shows as 1.50.
        continueTime .text= string.Format("{0:.00}",pti.continueTime.ToString("f2"));
        // Both counts and PropertyCounts must hold at least four entries, one per item.
        for (int i = 0; i < 4;i++ )
        {
            counts[i].text = WholeControl.Instance.ppdata.PropertyCounts[i].ToString();
        }
        price.text = pti.price.ToString();

        // A consume of -1 disables the button, clears the cost text and shows upgrademaxlv in
        // place of upgradeLabel. Any other value is shown as the upgrade cost.
        if (pti.consume == (-1))
        {
            upgradeButton.isEnabled = false;
            upgrade.text = string.Empty;
            upgradeLabel.gameObject.SetActive(false);
            upgrademaxlv.gameObject.SetActive(true);
            diamondSprite.gameObject.SetActive(false);
        }
        else
        {
            upgradeButton.isEnabled = true;
            upgrade.text = pti.consume.ToString();
            upgradeLabel.gameObject.SetActive(true);
            upgrademaxlv.gameObject.SetActive(false);
            diamondSprite.gameObject.SetActive(true);
        }
        string spriteName = GetNameByID(selectID);

        // IDs outside 0–3 map to an empty name, so the sprite that was already shown stays.
        if (spriteName != string.Empty)
        {
            showSprite.spriteName = spriteName;
        }
        if (isMove)
        {
            showSprite.transform.position = Pos;
        }
        diamond.text = WholeControl.Instance.ppdata.CurrentDiamond.ToString();
        
        this.pti = pti;
    }
    public void UpdateCount(int selectID)
    {
        counts[selectID].text = WholeControl.Instance.ppdata.PropertyCounts[selectID].ToString();
        // Plays the "buydaoju" clip on the label's legacy Animation component.
        counts[selectID].animation.Play("buydaoju");
        diamond.text = WholeControl.Instance.ppdata.CurrentDiamond.ToString();
    }

    #endregion
    #region TestMethods
    private string GetNameByID(int selectID)
    {
        switch (selectID)
        {
            case 0:
                return "eff_1";
            case 1:
                return "gmenu19";
            case 2:
                return "gmenu6";
            case 3:
                return "gmenu18";
        }
        return string.Empty;
    }
    #endregion



}
