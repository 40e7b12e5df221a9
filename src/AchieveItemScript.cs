/*
 * Fills one row of the achievement list and lets the player claim its diamond reward.
 * AchieveUIScript creates the row and calls Init with the achievement's index. That index selects
 * the saved state in ppdata.achieve: 0 is not reached, 1 is reached but unclaimed, 2 is claimed.
 * GetReward moves state 1 to 2, saves, and pays out.
 */
using UnityEngine;
public class AchieveItemScript : MonoBehaviour {
	public UISprite achieveSprite;
	public UILabel showInfoLabel,showHeadInfoLabel;
	public UISprite buttonLabel,graySprite;
	public UIButton button;
	public UILabel reward;
	public UISprite diamond;
	AchieveInfo ai;
	int achieveNum;
	AchieveUIScript aus;
	public void Init(AchieveUIScript aus,AchieveInfo ai,int num)
	{
		this.ai=ai;
		achieveSprite.spriteName=ai.achievesprite;
		// showInfo holds one entry per language, separated by ';', and each entry is a head and a
		// body split by a backslash. For example "HA\BA;HB\BB" with language 1 gives head "HB" and
		// body "BB".
		string[] languageTexts=ai.showInfo.Split(';');
		string[] headAndBody=languageTexts[WholeControl.Instance.language].Split('\\');
		showHeadInfoLabel.text=headAndBody[0];
		showInfoLabel.text=headAndBody[1];
		if(WholeControl.Instance.ppdata.achieve[num]==0)
		{
			graySprite.gameObject.SetActive(true);
			button.isEnabled=true;
			diamond.gameObject.SetActive(true);
			reward.gameObject.SetActive(true);
			reward.text=ai.reward.ToString();
			buttonLabel.spriteName=Localization.instance.Get("NoGet");
		}else if(WholeControl.Instance.ppdata.achieve[num]==1)
		{
			graySprite.gameObject.SetActive(false);
			diamond.gameObject.SetActive(true);
			reward.gameObject.SetActive(true);
			reward.text=ai.reward.ToString();
			button.isEnabled=true;
			buttonLabel.spriteName=Localization.instance.Get("NoGet");
		}else if(WholeControl.Instance.ppdata.achieve[num]==2)
		{
			diamond.gameObject.SetActive(false);
			reward.gameObject.SetActive(false);
			graySprite.gameObject.SetActive(false);
			button.isEnabled=false;
			buttonLabel.spriteName=Localization.instance.Get("HasGet");
		}
		achieveNum=num;
		this.aus=aus;
	}
	void GetReward()
	{
		// Only a reached, unclaimed achievement pays; states 0 and 2 do nothing, and the state
		// becomes 2 before paying, so a second press pays nothing.
		if(WholeControl.Instance.ppdata.achieve[achieveNum]==1)
		{
			WholeControl.Instance.ppdata.achieve[achieveNum]=2;
			WholeControl.Instance.ppdata.AchieveSave();
			float rewards=(float)WholeControl.Instance.achieveData.allAchieveInfo[achieveNum].reward;
			TDGAVirtualCurrency.OnReward(rewards,"Achieve "+achieveNum);
			WholeControl.Instance.bub.AddDiamond(rewards);
			button.isEnabled=false;
			buttonLabel.spriteName=Localization.instance.Get("HasGet");
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
