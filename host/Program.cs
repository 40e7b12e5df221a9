// The host: what the Unity player does for the game. It creates the start object, runs frames,
// delivers the user's commands typed on standard input, and prints what the screen shows.
//   dotnet run --project host -- game [--data DIR] [--save DIR]
//   dotnet run --project host -- editor [--data DIR] [--save DIR]
// --data: the folder that holds BlackWing/ (Application.dataPath; default: the repo's src/)
// --save: where the saved progress is kept (Application.persistentDataPath)
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string mode = args.Length > 0 ? args[0] : "";
		for (int i = 1; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data") Application.dataPath = Path.GetFullPath(args[i + 1]);
			else if (args[i] == "--save") Application.persistentDataPath = Path.GetFullPath(args[i + 1]);
		}
		if (args.Length < 2 || Array.IndexOf(args, "--data") < 0) Application.dataPath = Host.FindSrc();
		Debug.logger = (kind, text) => { };
		Host host;
		if (mode == "game") host = Host.StartGame();
		else if (mode == "editor") host = Host.StartEditor();
		else
		{
			Console.WriteLine("usage: host game|editor [--data DIR] [--save DIR]");
			return 2;
		}
		Console.WriteLine(host.Run("show"));
		string line;
		while (!Application.isQuitting && (line = Console.ReadLine()) != null)
		{
			string output = host.Run(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
		return 0;
	}
}
