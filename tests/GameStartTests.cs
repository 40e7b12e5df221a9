using System.IO;
using UnityEngine;
using Xunit;

public class GameStartTests
{
	[Fact]
	public void LoadToGameOnAFreshSaveReachesTheStartScreen()
	{
		World.Fresh();
		Host host = Host.StartGame();
		WholeControl whole = WholeControl.Instance;
		Assert.NotNull(whole);
		Assert.Equal(30, whole.levelData.allLevelInfo.Count);
		Assert.Equal(6, whole.playerData.allPlayerInfo.Count);
		Assert.Equal("0,0,1,0,-1,-1,-1,-1,-1", PlayerPrefs.GetString("playerdata"));
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "playerprefs.txt")));
		Assert.False(whole.isActive);
		Assert.False(PlayerPrefs.HasKey("Actived"));
		Assert.Contains("StartGameButton", host.Run("show"));
		Assert.Empty(World.Errors);
	}

	[Fact]
	public void QuittingSavesProgressThatTheNextStartReads()
	{
		World.Fresh();
		Host host = Host.StartGame();
		// past the first battle: a fresh save (newerLead 0) starts over at every start
		WholeControl.Instance.ppdata.newerLead = 2;
		WholeControl.Instance.ppdata.CurrentDiamond = 777;
		host.Run("quit");
		Assert.True(Application.isQuitting);

		World.Forget<PlayerPrefsData>();
		Host.StartGame();
		Assert.Equal(777, WholeControl.Instance.ppdata.CurrentDiamond);
		Assert.Equal(2, WholeControl.Instance.ppdata.newerLead);
	}
}
