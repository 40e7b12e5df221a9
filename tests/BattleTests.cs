/*
 * Plays whole battles through the test host and checks level setup, launching ships, waves,
 * towers, weapon modes, wins, losses, pausing and the progress they save. Boot writes a save past
 * the tutorials with a chosen number of unlocked levels and starts the game. Battle sets a level
 * index and runs the fade and the camera sweep, and Wreck ends a battle by sending a huge blow to
 * a base. Each test then steers the game with host commands and reads the scene, the shared
 * WholeControl instance and PlayerPrefs. Level indexes start at 0, so Battle(host, 0) plays level
 * 1 and index 9 plays level 10.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BattleTests
{
	static WholeControl Whole { get { return WholeControl.Instance; } }

	/// <summary>Boots the game on a save past the tutorials with the given levels unlocked.</summary>
	static Host Boot(int levels, Action<PlayerPrefsData> edit = null)
	{
		World.Fresh();
		// the last test's objects would still get the game clock's ticks
		typeof(ShipControl).GetField("HandleUpdate", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		PlayerPrefsData save = PlayerPrefsData.Instance;
		save.Init();
		// The edit runs after Init so it overrides the defaults, and before ShipSave so it is
		// stored.
		save.newerLead = 7;
		save.CurrentGameLevel = levels;
		if (edit != null) edit(save);
		save.ShipSave();
		World.Forget<PlayerPrefsData>();
		// Seed 1 makes the random choices, such as wave ships and win drops, repeat between runs.
		UnityEngine.Random.seed = 1;
		return Host.StartGame();
	}

	/// <summary>The fade into level index, the camera sweep, and the battle running.</summary>
	static string Battle(Host host, int level)
	{
		Whole.currGameLevelId = level;
		Whole.bgsc.StartPropress1();
		return host.Run("frames 130");
	}

	static T Find<T>(string path) where T : Component
	{
		return Whole.transform.Find(path).GetComponent<T>();
	}

	static string Text(string path) { return Find<UILabel>(path).text; }

	static void Wreck(GameObject hq, Host host)
	{
		// SendMessage reaches whichever component on the base handles DecreaseBlood. 100000
		// outweighs every base's blood in these tests, so one call destroys the base, and the 70
		// frames let the end screen come up.
		hq.SendMessage("DecreaseBlood", 100000f);
		host.Run("frames 70");
	}

	// ---- the jobs ----

	[Fact]
	public void TheLevelListShowsTheUnlockedLevelsAndGoStartsThePickedOne()
	{
		Host host = Boot(3);
		host.Run("click StartGameButton");
		host.Run("frames 40");
		host.Run("click ShipPanel/GoButton");
		host.Run("frames 20");
		Transform grid = Whole.transform.Find("UIRoot/Camera/UpgradeScreen/SelectPanel/Grid");
		// Three unlocked levels fill three grid entries, and the last one, child 2, is preselected
		// and carries star_3.
		Assert.Equal(3, grid.childCount);
		Assert.Equal("star_3", grid.Find("2/Star").GetComponent<UISprite>().spriteName);
		Assert.True(grid.Find("2/Select").gameObject.activeSelf);

		// Choosing child 1 moves the selection mark to it.
		host.Run("click Grid/1");
		Assert.True(grid.Find("1/Select").gameObject.activeSelf);
		Assert.False(grid.Find("2/Select").gameObject.activeSelf);
		host.Run("click SelectPanel/GoButton");
		host.Run("frames 160");
		// Grid child 1 starts level id 2, and the top bar shows that number.
		Assert.Equal(2, Whole.currLi.id);
		Assert.True(ShipControl.isPlay);
		Assert.Equal("关卡：2", Text("UIRoot/Camera/GameScreen/TopBar/Level"));
	}

	[Fact]
	public void ALevelIsSetUpBehindTheFadeAndTheCameraSweepStartsIt()
	{
		// Rock volume level 2 is what gives our base 1400 here, against the 1000 in the retry
		// test, which has no edit.
		Host host = Boot(3, s => s.CurrentRockVolumeLevel = 2);
		Whole.currGameLevelId = 2;
		Whole.bgsc.StartPropress1();
		host.Run("frames 60");
		// level 3: one tower1 at (0, 66), a base of 1200; rock volume level 2: 1400, rock 250 of 700
		EnemyTower tower = Whole.twc.GetComponentInChildren<EnemyTower>();
		Assert.Equal("tower1", tower.ti.name);
		Assert.Equal(66f, tower.transform.position.y);
		Assert.Equal(1200f, Whole.EnemyHQ.GetComponent<BaseHQ>().m_Blood);
		Assert.Equal(1400f, Whole.PlayerHQ.GetComponent<BaseHQ>().m_Blood);
		Assert.Equal("bg1(Clone)", Whole.gameBgParent.transform.GetChild(0).name);
		Assert.Equal("250", Text("UIRoot/Camera/GameScreen/Rock/RockValue"));
		Assert.Equal("700", Text("UIRoot/Camera/GameScreen/Rock/RockMax"));
		// the sweep starts over the enemy base, the battle waits for its end over ours
		Assert.Equal(70f, Whole.dragCamera.transform.position.y);
		Assert.False(ShipControl.isPlay);
		// 75 more frames finish the sweep: the camera is down at 10 and the battle and the enemy
		// waves have started.
		string log = host.Run("frames 75");
		Assert.Equal(10f, Whole.dragCamera.transform.position.y);
		Assert.True(ShipControl.isPlay);
		Assert.True(Whole.emc.isStart);
		Assert.DoesNotContain("exception", log);
	}

	[Fact]
	public void ALaunchedShipKillsAnEnemyTheKillPaysRockAndDiamondsAndShipsLaunchedAsRockAllowsWinLevel1()
	{
		Host host = Boot(1);
		Battle(host, 0);
		host.Run("click ShipBar/0");
		host.Run("frames 40");
		// The launched fighter is found by its ShipMove, and its sprite name is read through the
		// tk2d sprite's current definition.
		GameObject ship = Whole.pshipLists.Find(s => s.GetComponent<ShipMove>() != null);
		Assert.Equal("pship1-1", ship.GetComponent<ShipMove>().shipSprite.CurrentSpriteName);
		// the minimap shows it
		Assert.True(Whole.transform.Find("UIRoot/Camera/GameScreen/MiniMap/PlayerPoint(Clone)").gameObject.activeSelf);

		float diamonds = Whole.ppdata.CurrentDiamond;
		string log = "";
		// Up to 60 rounds of 30 frames, stopping at the first kill.
		for (int i = 0; i < 60 && Whole.grc.enemyCount == 0; i++) log += host.Run("frames 30");
		Assert.Equal(1, Whole.grc.enemyCount);
		log += host.Run("frames 90");
		// the pickups fly to the counters: eship1-1 pays 10 rock and 1 diamond, eship3-1 15 and 2
		string rockAdd = Text("UIRoot/Camera/GameScreen/Rock/RockAdd");
		// Which enemy died depends on the fight, so either reward is accepted, and the diamond
		// gain must match it: +10 goes with 1 diamond, +15 with 2.
		Assert.True(rockAdd == "[50e4ff]+10" || rockAdd == "[50e4ff]+15", rockAdd);
		Assert.Equal(rockAdd.EndsWith("10") ? 1 : 2, Whole.ppdata.CurrentDiamond - diamonds);
		Assert.Equal(Whole.ppdata.CurrentDiamond.ToString(), Text("UIRoot/Camera/GameScreen/TopBar/Diamond"));

		// fighters launched as the rock allows bring down level 1's base of 15000
		GameObject win = Whole.transform.Find("UIRoot/Camera/GameScreen/WinPanel").gameObject;
		// Tapping slot 0 every 10 frames launches whenever rock and the cooldown allow, and the
		// other taps do nothing, as the slot test shows.
		for (int i = 0; i < 600 && !win.activeInHierarchy; i++) log += host.Run("click ShipBar/0") + host.Run("frames 10");
		Assert.True(win.activeInHierarchy);
		Assert.StartsWith("02:", Text("UIRoot/Camera/GameScreen/WinPanel/Time"));
		// Winning level 1 unlocks level 2.
		Assert.Equal(2, Whole.ppdata.CurrentGameLevel);
		Assert.DoesNotContain("exception", log);
	}

	[Fact]
	public void WavesAndTheBossComeFromTheLevelAndTheTowersFire()
	{
		Host host = Boot(10);
		Battle(host, 9);
		// level 10: enemies 5, 6 and 9, the boss boss1 with the first wave, two towers
		for (int i = 0; i < 20 && Whole.waveCount == 0; i++) host.Run("frames 30");
		host.Run("frames 30");
		// The boss is found by its BossMove under the ShipArray object.
		BossMove boss = GameObject.Find("ShipArray").GetComponentInChildren<BossMove>();
		Assert.Equal("boss1", boss.bi.name);
		List<int> ids = new List<int>();
		foreach (GameObject e in Whole.eshipLists)
			if (e.GetComponent<ShipMove>() != null) ids.Add(e.GetComponent<ShipMove>().ei.id);
		// One to three enemy ships, each of them one of the level's three types.
		Assert.InRange(ids.Count, 1, 3);
		Assert.All(ids, id => Assert.Contains(id, new[] { 5, 6, 9 }));

		// a ship in a tower's range is shot at
		GameObject tower = Whole.twc.GetComponentInChildren<EnemyTower>().gameObject;
		GameObject ship = Whole.shipPool.GetAShip();
		// A friendly ship 4 units below the tower, inside its range.
		ship.transform.position = tower.transform.position - new Vector3(0, 4, 0);
		ship.GetComponent<ShipMove>().Init(Whole.playerData.allPlayerInfo["0"][0]);
		host.Run("frames 120");
		// Passing true includes inactive bullets, so a shot already spent and back in the pool
		// still counts.
		Assert.Contains(Whole.bulletPool.pool.GetComponentsInChildren<Bullet>(true), b => b.parent == tower && b.bulletType == CustemType.RoleType.Enemy);
	}

	[Fact]
	public void DestroyingTheEnemyBaseShowsTheWinScreenAndUnlocksTheNextLevel()
	{
		Host host = Boot(1);
		Battle(host, 0);
		host.Run("frames 60");
		Wreck(Whole.EnemyHQ, host);
		Assert.False(ShipControl.isPlay);
		// A two-second win pays 100 diamonds, and 800 at the start plus 100 gives 900.
		Assert.Equal("00:02", Text("UIRoot/Camera/GameScreen/WinPanel/Time"));
		Assert.Equal("100", Text("UIRoot/Camera/GameScreen/WinPanel/Reward"));
		Assert.Equal(900, Whole.ppdata.CurrentDiamond);
		// Level 1 drops no item, so the item slot stays hidden.
		Assert.False(Whole.transform.Find("UIRoot/Camera/GameScreen/WinPanel/Item").gameObject.activeSelf);
		Assert.Equal("0,0,2,0,-1,-1,-1,-1,-1", PlayerPrefs.GetString("playerdata"));

		// Next starts the following level, id 2, and hides the win panel.
		host.Run("click WinPanel/NextButton");
		host.Run("frames 150");
		Assert.Equal(2, Whole.currLi.id);
		Assert.True(ShipControl.isPlay);
		Assert.False(Whole.transform.Find("UIRoot/Camera/GameScreen/WinPanel").gameObject.activeSelf);
	}

	[Fact]
	public void LosingTheBaseShowsTheFailScreenWithItsRewardAndRetryPlaysAgain()
	{
		Host host = Boot(3);
		Battle(host, 2);
		Wreck(Whole.PlayerHQ, host);
		Assert.True(Whole.transform.Find("UIRoot/Camera/GameScreen/FailPanel").gameObject.activeInHierarchy);
		// Losing still pays, and 800 plus 24 gives 824, but no new level is unlocked.
		Assert.Equal("24", Text("UIRoot/Camera/GameScreen/FailPanel/Reward"));
		Assert.Equal(824, Whole.ppdata.CurrentDiamond);
		Assert.Equal(3, Whole.ppdata.CurrentGameLevel);

		host.Run("click RetryButton");
		host.Run("frames 150");
		Assert.Equal(3, Whole.currLi.id);
		Assert.True(ShipControl.isPlay);
		// The retry rebuilds the level with our base back at full blood.
		Assert.Equal(1000f, Whole.PlayerHQ.GetComponent<BaseHQ>().m_Blood);
	}

	[Fact]
	public void ThePauseMenuStopsTheBattleAndResumesOrLeaves()
	{
		Host host = Boot(1);
		Battle(host, 0);
		host.Run("click PauseButton");
		// While paused, the battle clock stands still over 30 frames.
		float t = ShipControl.TotalTime;
		host.Run("frames 30");
		Assert.Equal(t, ShipControl.TotalTime);

		host.Run("click ResumeButton");
		host.Run("frames 30");
		Assert.True(ShipControl.TotalTime > t);
		host.Run("click ShipBar/0");
		host.Run("frames 40");
		Assert.Equal(2, Whole.pshipLists.Count);

		// past the first battle's tutorial it offers the way back to base, not a restart
		host.Run("click PauseButton");
		Assert.DoesNotContain("RestartButton", host.Run("show SettingPanel"));
		// Back leaves the battle: its elements and the tutorial UI are hidden and uatc is active
		// again.
		host.Run("click BackButton");
		host.Run("frames 60");
		Assert.False(Whole.gameElement.activeSelf);
		Assert.False(Whole.ums.gameObject.activeSelf);
		Assert.True(Whole.uatc.activeSelf);
	}

	[Fact]
	public void EscapePausesTheBattleUnderTheQuitWindowAndNoResumesIt()
	{
		Host host = Boot(1);
		Battle(host, 0);
		// Escape opens the quit window and stops the clock, as the pause button does.
		host.Run("key Escape");
		float t = ShipControl.TotalTime;
		host.Run("frames 30");
		Assert.Equal(t, ShipControl.TotalTime);
		host.Run("click QuitWindow/NoButton");
		host.Run("frames 30");
		Assert.False(Whole.gameQuitWindow.activeSelf);
		Assert.True(ShipControl.TotalTime > t);
		// No closes the window and the game does not quit.
		Assert.False(Application.isQuitting);
	}

	// ---- the rules they rest on ----

	[Fact]
	public void ASlotCostsRockAndCoolsDownAndRockComesInEverySecondUpToTheCapacity()
	{
		// A 0 in CurrentShips[5] leaves slot 5 locked, as the checks below expect.
		Host host = Boot(1, s => s.CurrentShips[5] = 0);
		Battle(host, 0);
		UILabel rock = Find<UILabel>("UIRoot/Camera/GameScreen/Rock/RockValue");
		GameObject cd = Whole.transform.Find("UIRoot/Camera/GameScreen/ShipBar/0/CD").gameObject;
		int before = int.Parse(rock.text);
		host.Run("click ShipBar/0");
		// Slot 0 costs 50 rock, taken at the tap.
		Assert.Equal(before - 50, int.Parse(rock.text));
		Assert.True(cd.activeSelf);
		// cooling down: a second tap does nothing
		host.Run("click ShipBar/0");
		Assert.Equal(before - 50, int.Parse(rock.text));
		// the ship comes out after createCD (1 s), the slot is free after showCD (2 s)
		host.Run("frames 65");
		Assert.False(cd.activeSelf);
		Assert.Equal(2, Whole.pshipLists.Count);
		// a locked slot, and a slot costing more than the rock in hand (320: greyed), launch nothing
		Assert.NotEqual(Color.white, Find<tk2dSprite>("UIRoot/Camera/GameScreen/ShipBar/5/Ship").color);
		int now = int.Parse(rock.text);
		host.Run("click ShipBar/5");
		host.Run("click ShipBar/1");
		host.Run("frames 90");
		// Neither tap launched: the count is still 2 and slot 5 never went into cooldown.
		Assert.Equal(2, Whole.pshipLists.Count);
		Assert.False(Whole.transform.Find("UIRoot/Camera/GameScreen/ShipBar/5/CD").gameObject.activeSelf);
		// 5 rock a second, up to the capacity of 500
		Assert.InRange(int.Parse(rock.text) - now, 10, 15);
		// 1000 rock on top is cut back to the capacity of 500.
		Whole.ums.AddRock(1000);
		host.Run("frames 60");
		Assert.Equal("500", rock.text);
	}

	[Fact]
	public void EveryWeaponModeHitsItsTarget()
	{
		Host host = Boot(1);
		Battle(host, 0);
		Whole.emc.Stop();
		// the missiles of modes 3 and 4 burst on the ship near the target too, the bolt of mode 6
		// jumps to it; counts fitting each mode's layout
		int[] counts = { 1, 2, 3, 1, 2, 3, 1, 4, 3, 6, 1 };
		for (int mode = 0; mode <= 10; mode++)
		{
			GameObject shooter = new GameObject("Shooter");
			shooter.transform.position = new Vector3(0, 20, -1);
			ShipMove target = Whole.shipPool.GetAShip().GetComponent<ShipMove>();
			target.transform.position = new Vector3(0, 25, -1);
			target.Init(Whole.enemyData.allEnemyInfo["9"][2]);
			ShipMove near = Whole.shipPool.GetAShip().GetComponent<ShipMove>();
			near.transform.position = new Vector3(1, 25, -1);
			near.Init(Whole.enemyData.allEnemyInfo["9"][2]);
			// Each round fires the mode at a target 5 units above the shooter, with the bullet
			// count the table gives that mode.
			Whole.bc.InitBullet(shooter, Whole.weaponmodeData.allWeaponModeInfo[mode], target.gameObject, CustemType.RoleType.Player, 50, counts[mode], 200);
			string log = host.Run("frames 90");
			Assert.True(target.blood < 1200, "mode " + mode);
			// Only modes 3, 4 and 6 may hurt the ship 1 unit beside the target, and for every
			// other mode it must stay at 1200.
			Assert.True(near.blood < 1200 == (mode == 3 || mode == 4 || mode == 6), "mode " + mode);
			Assert.DoesNotContain("exception", log);
			// Clearing the pool and dropping those ships from the enemy list leaves the next round
			// with only its own two ships.
			Whole.shipPool.Clear();
			Whole.eshipLists.RemoveAll(s => s.GetComponent<ShipMove>() != null);
		}
	}

	[Fact]
	public void AMissileWhoseTargetDiesTurnsToTheNearestAndGivesUpPastItsRangeOnEitherSide()
	{
		Host host = Boot(1);
		Battle(host, 0);
		Whole.emc.Stop();
		// mode 5 with a range of 200 (5 units): the target dies at once, the missile turns to the
		// far base, closes in straight and is spent after 5 more units
		foreach (bool enemy in new[] { false, true })
		{
			// The base at the far end of the missile's path: the enemy base for our missile, ours
			// for theirs.
			BaseHQ hq = (enemy ? Whole.PlayerHQ : Whole.EnemyHQ).GetComponent<BaseHQ>();
			float blood = hq.m_Blood;
			GameObject shooter = new GameObject("Shooter");
			shooter.transform.position = new Vector3(0, 40, -1);
			ShipMove target = Whole.shipPool.GetAShip().GetComponent<ShipMove>();
			// The target sits 4 units from the shooter, on the side the missile flies toward.
			target.transform.position = new Vector3(0, enemy ? 36 : 44, -1);
			if (enemy) target.Init(Whole.playerData.allPlayerInfo["0"][0]);
			else target.Init(Whole.enemyData.allEnemyInfo["9"][2]);
			Whole.bc.InitBullet(shooter, Whole.weaponmodeData.allWeaponModeInfo[5], target.gameObject, enemy ? CustemType.RoleType.Enemy : CustemType.RoleType.Player, 50, 1, 200);
			// The target dies before any frame runs, so the missile has to pick a new aim.
			target.DecreaseBlood(100000f);
			string log = host.Run("frames 300");
			// 300 frames on, the base is unharmed and no active bullet of this shooter is left,
			// and passing false skips spent bullets lying inactive in the pool.
			Assert.Equal(blood, hq.m_Blood);
			Assert.DoesNotContain(Whole.bulletPool.pool.GetComponentsInChildren<Bullet>(false), b => b.parent == shooter);
			Assert.DoesNotContain("exception", log);
		}
	}

	[Fact]
	public void AWaveWaitOfThreeSecondsIsKeptAndItsWaveComes()
	{
		Host host = Boot(1);
		// The wait is set before Battle so the level setup reads it.
		Whole.levelData.allLevelInfo[0].npcRefreshTime = new[] { 3, 3 };
		Battle(host, 0);
		// the first 3 s only draw the wait, then a wave every 3 s
		Assert.Equal(0, Whole.waveCount);
		// 190 frames cover the sweep and the first 3 s wait, and the next 90 frames span one 3 s
		// gap and bring the second wave.
		host.Run("frames 190");
		Assert.Equal(1, Whole.waveCount);
		host.Run("frames 90");
		Assert.Equal(2, Whole.waveCount);
	}

	[Fact]
	public void AWinPaysTheFirstRewardOnceThenTheRepeatRewardAndMayDropAnItem()
	{
		Host host = Boot(2);
		Battle(host, 1);
		Wreck(Whole.EnemyHQ, host);
		// First win of level 2: 800 plus 120 gives 920, level 3 is unlocked and one play is
		// counted.
		Assert.Equal(920, Whole.ppdata.CurrentDiamond);
		Assert.Equal(3, Whole.ppdata.CurrentGameLevel);
		Assert.Equal(1, Whole.ppdata.GameLevelPlayCount[1]);
		// The seeded draw adds one laser, so the second count goes from 1 to 2.
		Assert.Equal("1,2,1,1", PlayerPrefs.GetString("propcountdata"));

		Battle(host, 1);
		Wreck(Whole.EnemyHQ, host);
		// The repeat reward is smaller: 920 plus 35 gives 955, and no further level is unlocked.
		Assert.Equal(955, Whole.ppdata.CurrentDiamond);
		Assert.Equal(3, Whole.ppdata.CurrentGameLevel);
		Assert.Equal(2, Whole.ppdata.GameLevelPlayCount[1]);
		// from level 2 on a win may drop 1 or 2 of an item: here 1 laser, then 2 black holes
		Assert.Equal("X2", Text("UIRoot/Camera/GameScreen/WinPanel/ItemCount"));
		Assert.Equal("gmenu6", Find<UISprite>("UIRoot/Camera/GameScreen/WinPanel/Item").spriteName);
		// Two black holes raise the third count from 1 to 3.
		Assert.Equal("1,2,3,1", PlayerPrefs.GetString("propcountdata"));
	}

	[Fact]
	public void Level5WithoutTheActivationShowsTheActivationPanel()
	{
		Host host = Boot(5);
		// The panel is fetched before the battle so it can be checked after Next.
		GameObject panel = Whole.uamc.activatePanel.gameObject;
		Battle(host, 3);
		Wreck(Whole.EnemyHQ, host);
		host.Run("click WinPanel/NextButton");
		host.Run("frames 60");
		// Next after winning level index 3 opens the activation panel instead of the next level:
		// the index stays at 3 and no Actived key is stored.
		Assert.True(panel.activeSelf);
		Assert.Equal(3, Whole.currGameLevelId);
		Assert.False(PlayerPrefs.HasKey("Actived"));
	}
}
