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

		// the copy's references point into the copy, not into the prefab it was made from
		Assert.True(whole.bgsc.transform.root == whole.transform.root);
		Assert.EndsWith("(Clone)", whole.transform.root.name);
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

	class Receiver : MonoBehaviour
	{
		public int calls;
		public object got;
		public GameObject other;
		void Ping() { calls++; }
		void Take(int n) { got = n; }
		void Take(string s) { got = s; }
	}

	[Fact]
	public void EngineMessagesCopiesAndDestroysBehaveAsTheGameExpects()
	{
		World.Fresh();
		GameObject go = new GameObject("r");
		Receiver r = go.AddComponent<Receiver>();

		// a private parameterless receiver gets a message sent with a value; overloads go by type
		go.SendMessage("Ping", go);
		Assert.Equal(1, r.calls);
		go.SendMessage("Take", "x");
		Assert.Equal("x", r.got);
		go.SendMessage("Take", 3);
		Assert.Equal(3, r.got);
		go.SendMessage("Nobody", SendMessageOptions.DontRequireReceiver);
		Assert.Empty(World.Errors);
		go.SendMessage("Nobody");
		Assert.Single(World.Errors);
		go.SetActive(false);
		go.SendMessage("Ping", SendMessageOptions.DontRequireReceiver);
		Assert.Equal(1, r.calls);
		go.SetActive(true);

		// Instantiate copies the tree; references inside it point at the copy
		GameObject child = new GameObject("child");
		child.transform.parent = go.transform;
		r.other = child;
		GameObject copy = (GameObject)Object.Instantiate(go, Vector3.one, Quaternion.identity);
		Receiver rc = copy.GetComponent<Receiver>();
		Assert.True(rc.other == copy.transform.Find("child").gameObject);
		Assert.False(rc.other == child);
		Assert.Equal(Vector3.one, copy.transform.position);

		// Destroy waits for the end of the frame; then the object equals null
		Object.Destroy(copy);
		Assert.False(copy == null);
		PlayerLoop.Frame();
		Assert.True(copy == null);
		Assert.True(rc == null);
		Assert.False(child == null);
	}
}
