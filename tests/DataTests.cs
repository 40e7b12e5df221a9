using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class DataTests
{
	[Fact]
	public void EditorAddsALevelThatIsSavedAndLoadedAgain()
	{
		World.Fresh();
		Host host = Host.StartEditor();
		int before = GameData.Instance.levelData.allLevelInfo.Count;
		host.Run("click Add");
		host.Run("click Save To Xml");
		Assert.Contains("\"31 Level\"", File.ReadAllText(Path.Combine(Application.dataPath, "BlackWing/Resources/levelData.txt")));

		World.Forget<GameData>();
		World.Forget<XMLControl>();
		XMLControl.Instance.LoadXMLNow();
		List<LevelInfo> levels = GameData.Instance.levelData.allLevelInfo;
		Assert.Equal(before + 1, levels.Count);
		Assert.Equal("31 Level", levels[levels.Count - 1].name);
		Assert.Empty(World.Errors);
	}

	[Fact]
	public void EditorShowsALevelsTowerWithItsCoordinates()
	{
		World.Fresh();
		Host host = Host.StartEditor();
		host.Run("click Id:4    Name:4 Level");
		host.Run("frames 1");
		Assert.Contains("label: Position: (0, 66, -1)", host.Run("show"));
	}

	[Fact]
	public void GroupedTablesAreKeyedByTheirCountAndLoseTheHighestKeyFirst()
	{
		PlayerData players = new PlayerData();
		players.AddEmptyData();
		players.AddEmptyData();
		players.AddNewPlayerInfo(1);
		Assert.Equal(new[] { "0", "1" }, players.allPlayerInfo.Keys);
		Assert.Single(players.allPlayerInfo["1"]);
		Assert.Equal(1, players.allPlayerInfo["1"][0].id);
		players.RemoveLast();
		Assert.Equal(new[] { "0" }, players.allPlayerInfo.Keys);

		EnemyData enemies = new EnemyData();
		enemies.AddEmptyData();
		enemies.AddNewEnemyInfo(0);
		enemies.RemoveEnemyInfo(0);
		Assert.Empty(enemies.allEnemyInfo["0"]);

		ProptyData props = new ProptyData();
		props.AddListProp();
		props.AddListProp();
		props.AddEmptyPropty(1);
		Assert.Single(props.allProptyInfo["1"]);
		props.RemoveListProp();
		Assert.False(props.allProptyInfo.ContainsKey("1"));
	}

	[Fact]
	public void ShipsAddedOneByOneGoToTheGroupOfTheirId()
	{
		World.Fresh();
		XMLControl.Instance.LoadXMLNow();
		// the shipped tables hold several levels of each ship under one id: 10 players, 3 enemies
		PlayerData players = new PlayerData();
		foreach (List<PlayerInfo> group in GameData.Instance.playerData.allPlayerInfo.Values)
			foreach (PlayerInfo pi in group) players.Add(pi);
		Assert.Equal(GameData.Instance.playerData.allPlayerInfo.Keys, players.allPlayerInfo.Keys);
		Assert.Equal(GameData.Instance.playerData.allPlayerInfo, players.allPlayerInfo);

		EnemyData enemies = new EnemyData();
		foreach (List<EnemyInfo> group in GameData.Instance.enemyData.allEnemyInfo.Values)
			foreach (EnemyInfo ei in group) enemies.Add(ei);
		Assert.Equal(GameData.Instance.enemyData.allEnemyInfo.Keys, enemies.allEnemyInfo.Keys);
		Assert.Equal(GameData.Instance.enemyData.allEnemyInfo, enemies.allEnemyInfo);
	}

	public class Row { public string id; public int count; }

	[Fact]
	public void CsvRowsSplitOnCarriageReturnAndMatchTheHeaderToFields()
	{
		World.Fresh();
		List<Row> rows = CSVRead.Instance.ReadScvByTxt<Row>(Text("id,count\r\na, 2\r\nb,3"));
		Assert.Equal(2, rows.Count);
		Assert.Equal("a", rows[0].id);
		Assert.Equal(2, rows[0].count);
		Assert.Equal(3, rows[1].count);

		Assert.Null(CSVRead.Instance.ReadScvByTxt<Row>(Text("id,count,extra\r\na,1,2")));
		Assert.Single(World.Errors);
	}

	static TextAsset Text(string s)
	{
		File.WriteAllText(Path.Combine(Application.dataPath, "BlackWing/Resources/csvtest.txt"), s);
		return (TextAsset)Resources.Load("csvtest", typeof(TextAsset));
	}
}
