// The host's commands (see Program.cs); the tests drive the host through the same class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class Host
{
	readonly bool editor;
	readonly StringBuilder log = new StringBuilder();

	Host(bool editor)
	{
		this.editor = editor;
		Debug.logger = (kind, text) => log.Append(kind == "log" ? "" : kind + ": ").AppendLine(text);
	}

	/// <summary>The repo's src/ folder, found upwards from the program or the current folder.</summary>
	public static string FindSrc()
	{
		foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "src", "BlackWing"))) return Path.Combine(d.FullName, "src");
		return Directory.GetCurrentDirectory();
	}

	/// <summary>The data editor: a GameObject with GameDataControlBehaviour, and its first pass.</summary>
	public static Host StartEditor()
	{
		PlayerLoop.Reset();
		Host h = new Host(true);
		new GameObject("GameDataControl").AddComponent<GameDataControlBehaviour>();
		PlayerLoop.Frame();
		return h;
	}

	/// <summary>Runs one command line and returns what it prints.</summary>
	public string Run(string line)
	{
		string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		string rest = w.Length > 1 ? w[1] : "";
		string result;
		try { result = editor ? RunEditor(w[0], rest) : "unknown command " + w[0]; }
		catch (Exception e) { result = "error: " + e.Message; }
		string logged = log.ToString();
		log.Clear();
		return (logged + result).TrimEnd('\n');
	}

	string Common(string cmd, string rest)
	{
		switch (cmd)
		{
			case "frames":
				PlayerLoop.Frames(int.Parse(rest));
				return "";
			case "quit":
				Application.Quit();
				return "bye";
		}
		return null;
	}

	// ---- editor ----
	string RunEditor(string cmd, string rest)
	{
		string common = Common(cmd, rest);
		if (common != null) return common;
		switch (cmd)
		{
			case "show":
				return ShowControls();
			case "click":
			{
				string text = rest; int nth = 1;
				int sp = rest.LastIndexOf(' ');
				if (sp > 0 && int.TryParse(rest.Substring(sp + 1), out nth)) text = rest.Substring(0, sp); else nth = 1;
				GUIControl c = FindControl(text, nth);
				if (c == null) return "no button \"" + text + "\"";
				GUI.Click(c.index);
				PlayerLoop.Frame();
				return "";
			}
			case "type":
			{
				string[] p = rest.Split(' ', 2);
				GUI.Type(int.Parse(p[0]), p.Length > 1 ? p[1] : "");
				PlayerLoop.Frame();
				return "";
			}
			case "toolbar":
			{
				GUIControl bar = GUI.controls.Find(c => c.kind == "toolbar");
				if (bar == null) return "no toolbar";
				GUI.Choose(bar.index, int.Parse(rest));
				PlayerLoop.Frame();
				return "";
			}
		}
		return "commands: show, click TEXT [N], type N TEXT, toolbar I, frames N, quit";
	}

	static GUIControl FindControl(string text, int nth)
	{
		List<GUIControl> exact = GUI.controls.FindAll(c => c.kind == "button" && c.text == text);
		if (exact.Count == 0) exact = GUI.controls.FindAll(c => c.kind == "button" && c.text.Contains(text));
		return nth >= 1 && nth <= exact.Count ? exact[nth - 1] : null;
	}

	static string ShowControls()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GUIControl c in GUI.controls)
		{
			if ((c.kind == "box" || c.kind == "image") && c.text == "") continue;
			string text = c.text.Replace("\n", " / ");
			if (c.kind == "toolbar")
			{
				string[] o = (string[])c.options.Clone();
				o[c.selected] = "*" + o[c.selected] + "*";
				text = string.Join(" | ", o);
			}
			sb.Append('[').Append(c.index).Append("] ").Append(c.kind).Append(": ").AppendLine(text);
		}
		return sb.ToString();
	}
}
