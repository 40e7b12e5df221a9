/*
 * Drives the menu and in-game screens by playing named Animation clips on panels through
 * ActiveAnimation, with one public method per screen change. Each method records the screen it
 * leads to in currUIType and plays a set of clips. The upgrade, ship and top panels play forward
 * to leave and in reverse to return. Overlay panels open with a reverse play and close with a
 * forward play that disables them. Both PlayAnimation overloads start a clip and attach the shared
 * onFinished delegate; the longer one also attaches a message sent to a receiver when the clip
 * ends. GetMorePanelGo and GetMorePanelGoBack read currUIType to decide which screen to hide and
 * later restore.
 */
using System;
using UnityEngine;

public class UIAnimationControl : MonoBehaviour
{
	public Animation UpgradePanelAni;

	public Animation ShipPanelAni;

	public Animation TopPanelAni;

	public Animation SelectPanelAni;

	public Animation AchievePanelAni;

	public Animation StorePanelAni;

	public Animation UpgradeSprite150;

	public Animation UpgradeSettingAni;

	public Animation AdWallPanelAni;

	public Animation GameSettingPanelAni;

	public Animation GameSprite150;

	public Animation GameWinPanelAni;

	public Animation GameFailPanelAni;

	public DragCamera mainCamera;

	public BgStateControl bgstate;

	/// <summary>
	/// Delegate attached to every ActiveAnimation started through PlayAnimation, replacing whatever
	/// finish callback that component held before.
	/// </summary>
	public ActiveAnimation.OnFinished onFinished;

	public ConfimBuyDiamondScript cbds;

	public ConfimBuyDiamondScript cbds2;

	/// <summary>
	/// Screen currently shown. The navigation methods set it, and IfUpgradeBack, GetMorePanelGo and
	/// GetMorePanelGoBack read it. The store methods leave it unchanged, so closing the store can
	/// restore the same screen that opening it hid.
	/// </summary>
	public CustemType.UIType currUIType = CustemType.UIType.other;

	public UIButton m_GetMoreButton;

	/// <summary>
	/// Shown instead of starting play when level id 4 would be entered without the Actived
	/// PlayerPrefs key; see GamePanelGo and GameWinToNextLevelGo.
	/// </summary>
	public UIPanel activatePanel;

	private void Awake()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Brings the upgrade, ship and top panels back by playing their clips in reverse. No other
	/// panel is touched, so any open overlay stays as it is.
	/// </summary>
	public void StarToUpgradePanel()
	{
		currUIType = CustemType.UIType.upgradeUI;
		PlayAnimation(forward: true, UpgradePanelAni, "UpgradePanel Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, ShipPanelAni, "ShipPanel Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, TopPanelAni, "TopPanel Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
	}

	/// <summary>
	/// Opens the upgrade settings overlay. The three main panels slide out forward, the settings
	/// clip plays in reverse to show the overlay, and the dimming sprite fades in forward.
	/// EnableThenPlay activates the overlay objects first if they were disabled.
	/// </summary>
	public void UpgradeSettingPanelGo()
	{
		currUIType = CustemType.UIType.upgradesettingUI;
		PlayAnimation(forward: true, UpgradePanelAni, "UpgradePanel Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, ShipPanelAni, "ShipPanel Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, TopPanelAni, "TopPanel Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, UpgradeSettingAni, "Setting Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		// DisableAfterReverse has no effect on this forward play. It takes effect on the way back,
		// when the same sprite plays in reverse.
		PlayAnimation(forward: true, UpgradeSprite150, "Alpha to 150", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterReverse);
	}

	/// <summary>
	/// Mirror of UpgradeSettingPanelGo with every direction swapped. The settings panel and the
	/// dimming sprite switch themselves off once their closing play ends.
	/// </summary>
	public void UpgradeSettingPanelGoBack()
	{
		currUIType = CustemType.UIType.upgradeUI;
		PlayAnimation(forward: true, UpgradePanelAni, "UpgradePanel Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, ShipPanelAni, "ShipPanel Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, TopPanelAni, "TopPanel Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, UpgradeSettingAni, "Setting Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
		PlayAnimation(forward: true, UpgradeSprite150, "Alpha to 150", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterReverse);
	}

	/// <summary>
	/// Closes the upgrade settings only when they are the current screen, so calling it from any
	/// other screen changes nothing.
	/// </summary>
	public void IfUpgradeBack()
	{
		if (currUIType == CustemType.UIType.upgradesettingUI)
		{
			UpgradeSettingPanelGoBack();
		}
	}

	public void SelectPanelGo()
	{
		// Flag on the shared cds object, set before the screen change; GetMorePanelGo and
		// GetMorePanelGoBack set it the same way.
		WholeControl.Instance.cds.isClick = true;
		currUIType = CustemType.UIType.selectLeveUI;
		PlayAnimation(forward: true, UpgradePanelAni, "UpgradePanel Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, ShipPanelAni, "ShipPanel Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, TopPanelAni, "TopPanel Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, SelectPanelAni, "SelectPanel Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		// Runs right after the animations start, not when they finish, so the select panel is set
		// up while it is still sliding in.
		WholeControl.Instance.sppbs.Init();
	}

	/// <summary>
	/// Returns from level select to the upgrade screen by replaying the main trio in reverse. The
	/// select panel closes with a forward play that then disables it.
	/// </summary>
	public void SelectPanelGoBack()
	{
		currUIType = CustemType.UIType.upgradeUI;
		PlayAnimation(forward: true, UpgradePanelAni, "UpgradePanel Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, ShipPanelAni, "ShipPanel Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, TopPanelAni, "TopPanel Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, SelectPanelAni, "SelectPanel Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
	}

	/// <summary>
	/// Closes only the select panel and does not bring the upgrade trio back. Once the clip ends,
	/// bgstate receives the StartPropress3 message.
	/// </summary>
	public void SelectPanelGoBack2()
	{
		currUIType = CustemType.UIType.upgradeUI;
		PlayAnimation(forward: true, SelectPanelAni, "SelectPanel Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward, bgstate.gameObject, "StartPropress3");
	}

	public void AchievePanelGo()
	{
		currUIType = CustemType.UIType.achieveUI;
		PlayAnimation(forward: true, UpgradePanelAni, "UpgradePanel Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, ShipPanelAni, "ShipPanel Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, TopPanelAni, "TopPanel Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		// The achievement panel's own object receives Init when its opening clip finishes, not at
		// the time of this call.
		PlayAnimation(forward: true, AchievePanelAni, "Panel to 480", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable, AchievePanelAni.gameObject, "Init");
	}

	public void AchievePanelGoBack()
	{
		currUIType = CustemType.UIType.upgradeUI;
		PlayAnimation(forward: true, UpgradePanelAni, "UpgradePanel Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, ShipPanelAni, "ShipPanel Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, TopPanelAni, "TopPanel Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		// Clear is sent to the panel after the closing clip ends, whereas CheckAchieve below runs
		// at once, before that.
		PlayAnimation(forward: true, AchievePanelAni, "Panel to 480", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward, AchievePanelAni.gameObject, "Clear");
		WholeControl.Instance.cds.CheckAchieve();
	}

	/// <summary>
	/// Opens the store on top of whichever screen currUIType names. The achievement or select panel
	/// closes; during play the backdrop dims and the game pauses; any other value hides the upgrade
	/// trio. currUIType stays as it was, and GetMorePanelGoBack relies on that to undo the same
	/// branch.
	/// </summary>
	public void GetMorePanelGo()
	{
		WholeControl.Instance.cds.isClick = true;
		if (currUIType == CustemType.UIType.achieveUI)
		{
			PlayAnimation(forward: true, AchievePanelAni, "Panel to 480", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
		}
		else if (currUIType == CustemType.UIType.selectLeveUI)
		{
			PlayAnimation(forward: true, SelectPanelAni, "SelectPanel Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
		}
		else if (currUIType == CustemType.UIType.gameUI)
		{
			PlayAnimation(forward: true, GameSprite150, "Alpha to 150", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
			WholeControl.Instance.Pause();
		}
		else
		{
			PlayAnimation(forward: true, UpgradePanelAni, "UpgradePanel Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
			PlayAnimation(forward: true, ShipPanelAni, "ShipPanel Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
			PlayAnimation(forward: true, TopPanelAni, "TopPanel Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		}
		// The button that opens the store is hidden while the store is up, and GetMorePanelGoBack
		// shows it again.
		m_GetMoreButton.gameObject.SetActive(value: false);
		PlayAnimation(forward: true, StorePanelAni, "Panel to 480", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		// Store contents are initialised right after its opening clip starts.
		StorePanelAni.GetComponent<StoreUIScript>().Init();
	}

	/// <summary>
	/// Undoes GetMorePanelGo branch by branch, using the same currUIType. The achievement and
	/// select panels reopen with DoNotDisable, and during play the game resumes once the backdrop
	/// fade has started.
	/// </summary>
	public void GetMorePanelGoBack()
	{
		WholeControl.Instance.cds.isClick = true;
		if (currUIType == CustemType.UIType.achieveUI)
		{
			PlayAnimation(forward: true, AchievePanelAni, "Panel to 480", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		}
		else if (currUIType == CustemType.UIType.selectLeveUI)
		{
			PlayAnimation(forward: true, SelectPanelAni, "SelectPanel Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		}
		else if (currUIType == CustemType.UIType.gameUI)
		{
			PlayAnimation(forward: true, GameSprite150, "Alpha to 150", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterReverse);
			WholeControl.Instance.Play();
		}
		else
		{
			PlayAnimation(forward: true, UpgradePanelAni, "UpgradePanel Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
			PlayAnimation(forward: true, ShipPanelAni, "ShipPanel Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
			PlayAnimation(forward: true, TopPanelAni, "TopPanel Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		}
		m_GetMoreButton.gameObject.SetActive(value: true);
		WholeControl.Instance.cds.CheckAchieve();
		// The store closes last; DisableAfterForward switches it off when the forward clip ends.
		PlayAnimation(forward: true, StorePanelAni, "Panel to 480", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
	}

	/// <summary>
	/// Swaps the store for the ad wall panel. Both use the same clip name, played in reverse to
	/// show a panel and forward to hide it.
	/// </summary>
	public void AdWallPanelGo()
	{
		PlayAnimation(forward: true, AdWallPanelAni, "Panel to 480", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, StorePanelAni, "Panel to 480", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
	}

	public void AdWallPanelGoBack()
	{
		PlayAnimation(forward: true, AdWallPanelAni, "Panel to 480", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		// Played in reverse, so the store reopens and DisableAfterForward does not switch it off.
		// The ad wall above closes forward with DoNotDisable, so its object stays active.
		PlayAnimation(forward: true, StorePanelAni, "Panel to 480", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
		StorePanelAni.GetComponent<StoreUIScript>().Init();
	}

	/// <summary>
	/// Leaves level select for play. When the current level id is 4 and PlayerPrefs has no Actived
	/// key, only the activation panel is shown and nothing animates. Otherwise the select panel
	/// closes and bgstate gets StartPropress1 when the clip ends. currUIType is not changed here.
	/// </summary>
	public void GamePanelGo()
	{
		if (WholeControl.Instance.currGameLevelId == 4 && !PlayerPrefs.HasKey("Actived"))
		{
			activatePanel.gameObject.SetActive(value: true);
		}
		else
		{
			PlayAnimation(forward: true, SelectPanelAni, "SelectPanel Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward, bgstate.gameObject, "StartPropress1");
		}
	}

	/// <summary>
	/// Marks the game screen and hands over to the camera's MoveShow; no panel animation runs here.
	/// </summary>
	public void GameStartGo()
	{
		currUIType = CustemType.UIType.gameUI;
		mainCamera.MoveShow();
	}

	/// <summary>
	/// Pauses first, then opens the in-game settings over the dimmed backdrop.
	/// GameSettingPanelGoBack resumes play and reverses both clips.
	/// </summary>
	public void GameSettingPanelGo()
	{
		WholeControl.Instance.Pause();
		currUIType = CustemType.UIType.gamesettingUI;
		PlayAnimation(forward: true, GameSettingPanelAni, "Setting Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, GameSprite150, "Alpha to 150", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
	}

	public void GameSettingPanelGoBack()
	{
		WholeControl.Instance.Play();
		currUIType = CustemType.UIType.gameUI;
		PlayAnimation(forward: true, GameSettingPanelAni, "Setting Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
		PlayAnimation(forward: true, GameSprite150, "Alpha to 150", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterReverse);
	}

	/// <summary>
	/// Restarts from the in-game settings. ReInitialize and Stop run only when ppdata.newerLead is
	/// 0; for any other value the panel just closes. In both cases bgstate gets StartPropress1 once
	/// the backdrop fade ends.
	/// </summary>
	public void GameSettingPanelRestartGo()
	{
		if (WholeControl.Instance.ppdata.newerLead == 0)
		{
			WholeControl.Instance.ppdata.ReInitialize();
			WholeControl.Instance.Stop();
		}
		currUIType = CustemType.UIType.gameUI;
		PlayAnimation(forward: true, GameSettingPanelAni, "Setting Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
		PlayAnimation(forward: true, GameSprite150, "Alpha to 150", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterReverse, bgstate.gameObject, "StartPropress1");
	}

	/// <summary>
	/// Closes the in-game settings without calling Play, and sends StartPropress2 to bgstate when
	/// the backdrop fade ends.
	/// </summary>
	public void GameSettingPanelBack()
	{
		currUIType = CustemType.UIType.gameUI;
		PlayAnimation(forward: true, GameSettingPanelAni, "Setting Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
		PlayAnimation(forward: true, GameSprite150, "Alpha to 150", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterReverse, bgstate.gameObject, "StartPropress2");
	}

	/// <summary>
	/// Same three reverse plays as StarToUpgradePanel; no in-game overlay is closed here.
	/// </summary>
	public void GameToUpgradeGo()
	{
		currUIType = CustemType.UIType.upgradeUI;
		PlayAnimation(forward: true, UpgradePanelAni, "UpgradePanel Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, ShipPanelAni, "ShipPanel Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
		PlayAnimation(forward: true, TopPanelAni, "TopPanel Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
	}

	/// <summary>
	/// Init on the win panel runs before its opening clip starts, so the panel is filled before it
	/// shows. The finish message DisapearInter goes to this object, and currUIType is left
	/// unchanged.
	/// </summary>
	public void GameWinGo()
	{
		GameWinPanelAni.gameObject.GetComponent<WinUIScripts>().Init();
		PlayAnimation(forward: true, GameWinPanelAni, "Setting Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable, gameObject, "DisapearInter");
		PlayAnimation(forward: true, GameSprite150, "Alpha to 150", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
	}

	/// <summary>
	/// Closes the win panel and the backdrop and marks the upgrade screen. bgstate receives
	/// StartPropress2 when the fade ends.
	/// </summary>
	public void GameWinBack()
	{
		currUIType = CustemType.UIType.upgradeUI;
		PlayAnimation(forward: true, GameWinPanelAni, "Setting Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
		PlayAnimation(forward: true, GameSprite150, "Alpha to 150", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterReverse, bgstate.gameObject, "StartPropress2");
	}

	public void GameWinToNextLevelGo()
	{
		// The check uses the level about to be entered. With currGameLevelId 3 and no Actived key,
		// 3 + 1 == 4, so the activation panel opens and the method returns with the level still 3
		// and the win panel still showing.
		if (WholeControl.Instance.currGameLevelId + 1 == 4 && !PlayerPrefs.HasKey("Actived"))
		{
			activatePanel.gameObject.SetActive(value: true);
			return;
		}
		currUIType = CustemType.UIType.gameUI;
		// The level id advances before the closing animations start, so the new level is already
		// current when bgstate gets StartPropress1.
		WholeControl.Instance.currGameLevelId++;
		PlayAnimation(forward: true, GameWinPanelAni, "Setting Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
		PlayAnimation(forward: true, GameSprite150, "Alpha to 150", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterReverse, bgstate.gameObject, "StartPropress1");
	}

	/// <summary>
	/// Same as GameWinGo, but for the fail panel and its FailUIScripts.
	/// </summary>
	public void GameFailGo()
	{
		GameFailPanelAni.gameObject.GetComponent<FailUIScripts>().Init();
		PlayAnimation(forward: true, GameFailPanelAni, "Setting Ani", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable, gameObject, "DisapearInter");
		PlayAnimation(forward: true, GameSprite150, "Alpha to 150", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
	}

	public void GameFailBack()
	{
		currUIType = CustemType.UIType.upgradeUI;
		PlayAnimation(forward: true, GameFailPanelAni, "Setting Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
		PlayAnimation(forward: true, GameSprite150, "Alpha to 150", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterReverse, bgstate.gameObject, "StartPropress2");
	}

	/// <summary>
	/// Retries the same level: currGameLevelId is left unchanged, and StartPropress1 goes to
	/// bgstate after the fade.
	/// </summary>
	public void GameFailRestartGameGo()
	{
		currUIType = CustemType.UIType.gameUI;
		PlayAnimation(forward: true, GameFailPanelAni, "Setting Ani", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
		PlayAnimation(forward: true, GameSprite150, "Alpha to 150", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterReverse, bgstate.gameObject, "StartPropress1");
	}

	/// <summary>
	/// Activates the first confirmation object and dims the upgrade backdrop; nothing in this
	/// method closes them again.
	/// </summary>
	public void ShowBuyDiamondConfim()
	{
		cbds.gameObject.SetActive(value: true);
		PlayAnimation(forward: true, UpgradeSprite150, "Alpha to 150", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
	}

	/// <summary>
	/// Same as ShowBuyDiamondConfim, for the second confirmation object.
	/// </summary>
	public void ShowBuyDiamondConfim2()
	{
		cbds2.gameObject.SetActive(value: true);
		PlayAnimation(forward: true, UpgradeSprite150, "Alpha to 150", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
	}

	private void DisapearInter()
	{
	}

	/// <summary>
	/// Starts clipName on target in the given direction. Every call in this class passes forward:
	/// true, so the direction is used as given; with false, negating the enum value turns Forward
	/// into Reverse and back. If ActiveAnimation.Play returns a component, the shared onFinished
	/// delegate is attached; its finish receiver is left untouched.
	/// </summary>
	private void PlayAnimation(bool forward, Animation target, string clipName, AnimationOrTween.Direction playDirection, AnimationOrTween.EnableCondition ifDisabledOnPlay, AnimationOrTween.DisableCondition disableWhenFinished)
	{
		int reversed = -(int)playDirection;
		AnimationOrTween.Direction direction = ((!forward) ? ((AnimationOrTween.Direction)reversed) : playDirection);
		ActiveAnimation activeAnimation = ActiveAnimation.Play(target, clipName, direction, ifDisabledOnPlay, disableWhenFinished);
		if (activeAnimation != null)
		{
			activeAnimation.onFinished = onFinished;
		}
	}

	/// <summary>
	/// Same as the overload above, plus a message sent to eventReceiver when the clip ends.
	/// </summary>
	private void PlayAnimation(bool forward, Animation target, string clipName, AnimationOrTween.Direction playDirection, AnimationOrTween.EnableCondition ifDisabledOnPlay, AnimationOrTween.DisableCondition disableWhenFinished, GameObject eventReceiver, string callWhenFinished)
	{
		int reversed = -(int)playDirection;
		AnimationOrTween.Direction direction = ((!forward) ? ((AnimationOrTween.Direction)reversed) : playDirection);
		ActiveAnimation activeAnimation = ActiveAnimation.Play(target, clipName, direction, ifDisabledOnPlay, disableWhenFinished);
		if (activeAnimation != null)
		{
			activeAnimation.onFinished = onFinished;
			// Both a receiver and a method name are needed. Otherwise the receiver is cleared,
			// because the ActiveAnimation component can be reused across plays of the same
			// Animation and would still hold one set earlier.
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				activeAnimation.eventReceiver = eventReceiver;
				activeAnimation.callWhenFinished = callWhenFinished;
			}
			else
			{
				activeAnimation.eventReceiver = null;
			}
		}
	}
}
