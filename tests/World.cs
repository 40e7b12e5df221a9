// Test helpers: a fresh engine, fresh game singletons, a copy of the game's data folder and an empty
// save folder for each test, so no test touches the user's save or src/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
	public static readonly string Src = Host.FindSrc();
	public static readonly List<string> Errors = new List<string>();

	/// <summary>Starts afresh: dataPath is a copy of src/BlackWing (and StreamingAssets), the save is empty.</summary>
	public static string Fresh()
	{
		PlayerLoop.Reset();
		foreach (Type t in typeof(GameData).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
				if (f.FieldType == t && !f.IsInitOnly && !f.IsLiteral) f.SetValue(null, null);
		string dir = Path.Combine(Path.GetTempPath(), "blackwing-test-" + Guid.NewGuid().ToString("N"));
		Copy(Path.Combine(Src, "BlackWing"), Path.Combine(dir, "BlackWing"));
		if (Directory.Exists(Path.Combine(Src, "StreamingAssets"))) Copy(Path.Combine(Src, "StreamingAssets"), Path.Combine(dir, "StreamingAssets"));
		Application.dataPath = dir;
		Application.persistentDataPath = Path.Combine(dir, "save");
		Errors.Clear();
		Debug.logger = (kind, text) => { if (kind != "log" && kind != "warning") Errors.Add(kind + ": " + text); };
		return dir;
	}

	static void Copy(string from, string to)
	{
		Directory.CreateDirectory(to);
		foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
		foreach (string d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
	}

	/// <summary>Forgets a lazy singleton of the game, as a new start of the program would.</summary>
	public static void Forget<T>()
	{
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
			if (f.FieldType == typeof(T)) f.SetValue(null, null);
	}
}
