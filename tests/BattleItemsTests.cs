/*
 * Drives the whole game through the test host to check the four battle items (missile, laser,
 * black hole, shield) and the tutorials that teach them. Each test starts a fresh world on a save
 * written first. It then steers the game with host commands such as clicks, touches and frame
 * runs, and reads back the scene, the shared WholeControl instance and PlayerPrefs. The helpers
 * build on each other: Boot writes the save and starts the game, Battle runs level 1 with its
 * waves stopped, Ship places an enemy or friendly ship, and Drop selects an item and touches the
 * field at a world height.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BattleItemsTests
{
	static WholeControl Whole { get { return WholeControl.Instance; } }

	/// <summary>Boots on a save at the given tutorial stage; the game clock's old listeners are dropped.</summary>
	static Host Boot(int newerLead, int levels, Action<PlayerPrefsData> edit = null)
	{
		World.Fresh();
		// The field is private and static, so it is reached by reflection with NonPublic and
		// Static, and null is passed as the target.
		typeof(ShipControl).GetField("HandleUpdate", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		PlayerPrefsData save = PlayerPrefsData.Instance;
		// Init comes first so the edit lands on top of its defaults, and the edit runs before both
		// saves so it is stored with them.
		save.Init();
		save.newerLead = newerLead;
		save.CurrentGameLevel = levels;
		if (edit != null) edit(save);
		save.ShipSave();
		save.PropertyCountSave();
		World.Forget<PlayerPrefsData>();
		// A fixed seed makes the random draws repeat from run to run, so results that rest on them
		// can be compared to fixed values.
		UnityEngine.Random.seed = 1;
		return Host.StartGame();
	}

	/// <summary>The first level running, the camera over our base (y 10), no enemy waves.</summary>
	static Host Battle(Action<PlayerPrefsData> edit = null)
	{
		// Stage 7 with one level unlocked, so no tutorial hint pauses the fight.
		Host host = Boot(7, 1, edit);
		Whole.currGameLevelId = 0;
		Whole.bgsc.StartPropress1();
		// 130 frames cover the fade and the camera sweep before the field is used.
		host.Run("frames 130");
		Whole.emc.Stop();
		return host;
	}

	static ShipMove Ship(float x, float y, bool enemy)
	{
		ShipMove s = Whole.shipPool.GetAShip().GetComponent<ShipMove>();
		s.transform.position = new Vector3(x, y, -1);
		// The asserts expect this enemy entry to start at 1200 blood and the friendly entry below
		// to stand at 464.
		if (enemy) s.Init(Whole.enemyData.allEnemyInfo["9"][2]);
		else s.Init(Whole.playerData.allPlayerInfo["3"][3]);
		return s;
	}

	/// <summary>Selects the item and touches the battlefield at world height y (camera at 10).</summary>
	static void Drop(Host host, string item, float y)
	{
		host.Run("click PropButtonArea/" + item);
		// Maps world height to a screen y: height 10, the camera's own, gives 240, and each 10
		// units adds 240. For y 16: (16 - 10) / 10 + 1 = 1.6, times 240 gives 384.
		host.Run("press GameScreen 400 " + ((y - 10) / 10 + 1) * 240);
	}

	static string Count(string item)
	{
		// The label under the item's button shows the stock in hand, capped by the item's hold.
		return Whole.transform.Find("UIRoot/Camera/GameScreen/PropButtonArea/" + item + "/Count").GetComponent<UILabel>().text;
	}

	// ---- the jobs ----

	[Fact]
	public void TheMissileHitsTheEnemiesInItsAreaAndItsStockFallsAndIsSaved()
	{
		Host host = Battle();
		// Two enemies 5 units apart at the drop height: one under the blast, one outside its
		// radius of 3.
		ShipMove inside = Ship(0, 16, true), outside = Ship(5, 16, true);
		Drop(host, "Rock", 16);
		// The target sign is there at once, before any frame runs.
		Assert.NotNull(Whole.Other.transform.Find("targetSign(Clone)"));
		string log = host.Run("frames 30");
		// level 1 missile: power 150, a radius of 3
		Assert.Equal(1200 - (150 - (float)inside.ei.defense), inside.blood);
		Assert.Equal(1200, outside.blood);
		// The stock falls to 0 on the button and in the save's first count, and the button is no
		// longer checked.
		Assert.Equal("0", Count("Rock"));
		Assert.Equal("0,1,1,1", PlayerPrefs.GetString("propcountdata"));
		Assert.False(Whole.transform.Find("UIRoot/Camera/GameScreen/PropButtonArea/Rock").GetComponent<UICheckbox>().isChecked);
		Assert.DoesNotContain("exception", log);
		Assert.Empty(World.Errors);
	}

	[Fact]
	public void AFreshSaveStartsTheFirstBattleTutorialWhichTouchedThroughEndsWithNewerLead1AndTheEnemyBaseStanding()
	{
		World.Fresh();
		// No save is written here, so the start button leads into the scripted first battle.
		Host host = Host.StartGame();
		host.Run("click StartGameButton");
		host.Run("frames 200");
		// the scripted fleets: nine of ours against six
		Assert.Equal(10, Whole.pshipLists.Count);
		Assert.Equal(7, Whole.eshipLists.Count);
		List<int> shown = new List<int>();
		bool waves = false;
		// Up to 400 rounds of 10 frames, stopping as soon as the tutorial stage leaves 0.
		for (int i = 0; i < 400 && Whole.ppdata.newerLead == 0; i++)
		{
			int step = Whole.ums.showSteps.FindIndex(s => s.activeSelf);
			// A step is recorded only when it differs from the last one recorded, so a step held
			// over several rounds shows up once.
			if (step >= 0 && (shown.Count == 0 || shown[shown.Count - 1] != step)) shown.Add(step);
			// Steps 2, 3 and 5 ask for a launch from slot 0, steps 12, 15, 18 and 21 for an item,
			// and steps 13, 16, 19 and 22 for a touch at (400, 240), which by Drop's formula is
			// world height 10. Every other step moves on by touching the step collider.
			if (step == 2 || step == 3 || step == 5) host.Run("click ShipBar/0");
			else if (step == 12) host.Run("click PropButtonArea/Rock");
			else if (step == 15) host.Run("click PropButtonArea/Lasser");
			else if (step == 18) host.Run("click PropButtonArea/BlackHole");
			else if (step == 21) host.Run("click PropButtonArea/Defense");
			else if (step == 13 || step == 16 || step == 19 || step == 22) host.Run("press GameScreen 400 240");
			else if (step >= 0) host.Run("click StepCollider");
			host.Run("frames 10");
			// Remembers whether any enemy ship ever got above height 78.
			waves |= Whole.eshipLists.Exists(e => e.GetComponent<ShipMove>() != null && e.transform.position.y > 78);
		}
		// Steps 8 and 9 come first, then 0 to 6, and step 7 never shows in this tutorial.
		Assert.Equal(new[] { 8, 9, 0, 1, 2, 3, 4, 5, 6, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 }, shown);
		Assert.True(waves);
		// The items used in the tutorial leave all four saved counts at 0.
		Assert.Equal("0,0,0,0", PlayerPrefs.GetString("propcountdata"));
		// their base (15000) stands to the end: no win, level 1 not cleared
		Assert.True(Whole.EnemyHQ.GetComponent<BaseHQ>().m_Blood > 0);
		Assert.False(Whole.transform.Find("UIRoot/Camera/GameScreen/WinPanel").gameObject.activeInHierarchy);
		host.Run("frames 60");
		Assert.Equal("1", PlayerPrefs.GetString("newerLead"));
		Assert.Equal("0,0,1,0,0,-1,-1,-1,-1", PlayerPrefs.GetString("playerdata"));
		// No play is counted for level 1, in line with their base still standing.
		Assert.Equal(0, Whole.ppdata.GameLevelPlayCount[0]);
		Assert.True(Whole.uatc.activeSelf);
		Assert.False(Whole.ums.gameObject.activeSelf);
	}

	[Fact]
	public void TheFirstBattlesPauseMenuOffersARestartAndNotTheWayBackToBaseAndTheRestartStartsItAgain()
	{
		World.Fresh();
		Host host = Host.StartGame();
		host.Run("click StartGameButton");
		host.Run("frames 200");
		host.Run("click PauseButton");
		// The host's show command returns the panel's contents as text, so the buttons are checked
		// by name.
		string menu = host.Run("show SettingPanel");
		Assert.Contains("RestartButton", menu);
		Assert.DoesNotContain("BackButton", menu);
		host.Run("click RestartButton");
		// The restart brings the tutorial back with its first hint, step 8.
		host.Run("frames 100");
		Assert.True(Whole.ums.gameObject.activeSelf);
		Assert.Contains("Show_Guide8", host.Run("show Steps"));
	}

	[Fact]
	public void TheLevel2HintShowsOnceAndTheNextWinThereAnnouncesItemUpgrades()
	{
		Host host = Boot(3, 2);
		Whole.currGameLevelId = 1;
		Whole.bgsc.StartPropress1();
		host.Run("frames 140");
		// The hint is up at 140 frames and gone 150 frames later, with the stage raised to 4 and
		// stored.
		Assert.Contains("Show_Guide7", host.Run("show Steps"));
		host.Run("frames 150");
		Assert.DoesNotContain("Show_Guide7", host.Run("show Steps"));
		Assert.Equal("4", PlayerPrefs.GetString("newerLead"));

		// The blow far outweighs the base's blood and ends the battle in a win.
		Whole.EnemyHQ.SendMessage("DecreaseBlood", 100000f);
		// The win panel carries the item-upgrade notice and the new-ship button but no next-level
		// button, and the stage moves on to 5.
		string win = host.Run("frames 70") + host.Run("show WinPanel");
		Assert.Contains("Show_PropUpgrade  \"道具升级已解锁！\"", win);
		Assert.Contains("NewShipButton", win);
		Assert.DoesNotContain("NextButton", win);
		Assert.Equal("5", PlayerPrefs.GetString("newerLead"));
	}

	// ---- the rules they rest on ----

	[Fact]
	public void ATutorialHintMovesOnByItselfAfterItsTimeButAStepAskingForAnActionWaitsWithTheBattlePaused()
	{
		World.Fresh();
		Host host = Host.StartGame();
		host.Run("click StartGameButton");
		host.Run("frames 200");
		Assert.True(Whole.ums.showSteps[8].activeSelf);
		// the welcome, the battlefield, our base and theirs: 5 s each, then the camera moves on
		host.Run("frames 900");
		Assert.True(Whole.ums.showSteps[2].activeSelf);
		// Held for 300 frames on step 2, the battle clock does not move: the step waits for its
		// action.
		float t = ShipControl.TotalTime;
		host.Run("frames 300");
		Assert.True(Whole.ums.showSteps[2].activeSelf);
		Assert.Equal(t, ShipControl.TotalTime);
		// The launch the step asks for closes it, and the battle plays again.
		host.Run("click ShipBar/0");
		Assert.False(Whole.ums.showSteps[2].activeSelf);
		Assert.True(ShipControl.isPlay);
	}

	[Fact]
	public void TheTutorialsLastWavesKeepComingWhileKillRewardsLand()
	{
		World.Fresh();
		Host host = Host.StartGame();
		host.Run("click StartGameButton");
		host.Run("frames 200");
		// its last part: the camera goes to their base (1.5 s), a wave every 2 s there until the
		// retreat hint has shown for 5 s
		Whole.ums.stepNum = 24;
		Whole.ums.waitTime = 20;
		host.Run("frames 60");
		// Rock added midway, as a kill reward would add it, must not hold the waves back.
		Whole.ums.AddRock(10);
		host.Run("frames 130");
		Assert.Equal(3, Whole.eshipLists.FindAll(e => e.GetComponent<ShipMove>() != null && e.GetComponent<ShipMove>().ei.id == 9 && e.transform.position.y > 60).Count);
	}

	[Fact]
	public void TheLaserHitsTheEnemiesInItsBandOnly()
	{
		Host host = Battle();
		// the enemies fly down at 1.5 a second while the emitters swing out (2 s)
		ShipMove inside = Ship(0, 19, true), outside = Ship(0, 30, true);
		// Dropped at 16, the band reaches the ship starting at 19 as it drifts down, but not the
		// one at 30.
		Drop(host, "Lasser", 16);
		host.Run("frames 90");
		// At 90 frames an emitter hangs under the laser, and by 180 the laser has fired and is
		// gone.
		Assert.NotNull(Whole.Other.transform.Find("Lasser(Clone)/zprop2-1(Clone)"));
		host.Run("frames 90");
		Assert.True(inside.blood < 1200);
		Assert.Equal(1200, outside.blood);
		Assert.Null(Whole.Other.transform.Find("Lasser(Clone)"));
	}

	[Fact]
	public void TheBlackHolePullsInTheShipsAroundItAndKillsThem()
	{
		Host host = Battle();
		ShipMove inside = Ship(0, 16, true), outside = Ship(5, 16, true);
		Drop(host, "BlackHole", 16);
		// By 90 frames the ship at the drop point is dead and counted as a kill, and the one 5
		// units off lives.
		host.Run("frames 90");
		Assert.False(inside.isAlive);
		Assert.True(outside.isAlive);
		Assert.Equal(1, Whole.grc.enemyCount);
	}

	[Fact]
	public void TheShieldMakesOurShipsInRangeInvincibleForItsTime()
	{
		Host host = Battle();
		// Two of our ships: one under the shield dropped at 17, one 8 units to the side.
		ShipMove inside = Ship(0, 16, false), outside = Ship(8, 16, false);
		Drop(host, "Defense", 17);
		host.Run("frames 40");
		inside.DecreaseBlood(100);
		outside.DecreaseBlood(100);
		// Under the shield the 100 damage is ignored and blood stays at 464, while outside it the
		// same blow lands.
		Assert.Equal(464, inside.blood);
		Assert.True(outside.blood < 464);
		// a level 1 shield holds for 4 s once grown (at about 1 s), then shrinks away; our ship
		// flies on, so it is put back under the shield
		host.Run("frames 100");
		inside.transform.position = new Vector3(0, 17, -1);
		host.Run("frames 1");
		inside.DecreaseBlood(100);
		Assert.Equal(464, inside.blood);
		host.Run("frames 60");
		// 60 frames later the shield is gone, so the same blow now lands.
		Assert.Null(Whole.Other.transform.Find("Defense(Clone)"));
		inside.DecreaseBlood(100);
		Assert.True(inside.blood < 464);
	}

	[Fact]
	public void TheStockShownIsCappedByTheItemsHoldAndWithNoneLeftAnItemCannotBeUsed()
	{
		// The save holds 5 missiles and no lasers.
		Host host = Battle(s => { s.PropertyCounts[0] = 5; s.PropertyCounts[1] = 0; });
		// a level 1 missile holds 3
		Assert.Equal("3", Count("Rock"));
		Drop(host, "Rock", 16);
		// Using one missile takes the label from 3 to 2 and the saved count from 5 to 4, so the
		// cap limits only what is shown.
		Assert.Equal("2", Count("Rock"));
		Assert.Equal("4,0,1,1", PlayerPrefs.GetString("propcountdata"));

		host.Run("frames 30");
		// With no lasers left the drop spawns nothing and the saved counts stay as they were.
		Drop(host, "Lasser", 16);
		Assert.Null(Whole.Other.transform.Find("Lasser(Clone)"));
		Assert.Equal("4,0,1,1", PlayerPrefs.GetString("propcountdata"));
	}
}
