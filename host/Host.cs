// The host's commands (see Program.cs); the tests drive the host through the same class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Holds one started scene, either the data editor or the game, and turns text commands into input
/// on it. The editor flag, fixed at construction, decides which command set Run sends each line to.
/// </summary>
public class Host
{
	readonly bool editor;
	readonly StringBuilder log = new StringBuilder();

	Host(bool editor)
	{
		this.editor = editor;
		// The previous logger is kept so it still gets every message. Each message is also
		// buffered in log, with its kind as a prefix unless the kind is "log". Run drains that
		// buffer after each command.
		Action<string, string> before = Debug.logger;
		Debug.logger = (kind, text) => { log.Append(kind == "log" ? "" : kind + ": ").AppendLine(text); before(kind, text); };
	}

	/// <summary>The repo's src/ folder, found upwards from the program or the current folder.</summary>
	public static string FindSrc()
	{
		// The program's folder is searched upwards first, then the current folder. The first
		// ancestor holding src/BlackWing wins; if there is none, the current folder itself is
		// returned.
		foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "src", "BlackWing"))) return Path.Combine(d.FullName, "src");
		return Directory.GetCurrentDirectory();
	}

	/// <summary>The data editor: a GameObject with GameDataControlBehaviour, and its first pass.</summary>
	public static Host StartEditor()
	{
		PlayerLoop.Reset();
		// The Host is created before the object and before the first Frame, so its logger already
		// captures what that first pass prints.
		Host h = new Host(true);
		new GameObject("GameDataControl").AddComponent<GameDataControlBehaviour>();
		PlayerLoop.Frame();
		return h;
	}

	/// <summary>The game: the start object with LoadToGame, as the scene has it, and a second of frames.</summary>
	public static Host StartGame()
	{
		PlayerLoop.Reset();
		Host h = new Host(false);
		new GameObject("LoadToGame").AddComponent<LoadToGame>();
		PlayerLoop.Frames(30);
		return h;
	}

	/// <summary>Runs one command line and returns what it prints.</summary>
	public string Run(string line)
	{
		// The line splits into at most two parts: "press Panel/Start 10 20" gives "press" and
		// "Panel/Start 10 20". A blank line returns "" and leaves log undrained, so those messages
		// come out with the next command.
		string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		string rest = w.Length > 1 ? w[1] : "";
		string result;
		// Any exception, such as int.Parse failing on "frames x", becomes "error: ..." output
		// instead of ending the input loop.
		try { result = editor ? RunEditor(w[0], rest) : RunGame(w[0], rest); }
		catch (Exception e) { result = "error: " + e.Message; }
		// The buffer is read after the command, so messages from the frames it ran come before its
		// result; trimming the newlines lets an empty result print nothing.
		string logged = log.ToString();
		log.Clear();
		return (logged + result).TrimEnd('\n');
	}

	/// <summary>
	/// Null means cmd is not a shared command, so the caller tries its own set; "frames" returns ""
	/// so that it stops here.
	/// </summary>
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

	// ---- game ----
	string RunGame(string cmd, string rest)
	{
		string common = Common(cmd, rest);
		if (common != null) return common;
		GameObject go;
		switch (cmd)
		{
			case "show":
			{
				StringBuilder sb = new StringBuilder();
				if (rest != "")
				{
					go = Find(rest);
					if (go == null) return "no active object " + rest;
					Show(go.transform, 0, sb);
				}
				else foreach (GameObject root in PlayerLoop.Roots()) if (root.activeSelf) Show(root.transform, 0, sb);
				return sb.ToString();
			}
			case "click":
				go = Find(rest);
				if (go == null) return "no active object " + rest;
				if (!Clickable(go)) return rest + " takes no touch";
				// what UICamera sends to the touched object
				go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				// One frame runs after the messages so their effects show in the next "show".
				PlayerLoop.Frame();
				return "";
			case "press":
			{
				string[] p = rest.Split(' ');
				// The last two words are X and Y and everything before them is the path, so a path
				// may contain spaces. With only one word the count is -1, Join throws, and Run
				// reports an error.
				go = Find(string.Join(" ", p, 0, p.Length - 2));
				if (go == null) return "no active object " + rest;
				if (!Clickable(go)) return rest + " takes no touch";
				// The mouse is held down through one frame for code that polls Input, then
				// released before OnPress false, OnClick and a second frame.
				Input.PressMouse(0, new Vector3(float.Parse(p[p.Length - 2]), float.Parse(p[p.Length - 1]), 0));
				go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				PlayerLoop.Frame();
				Input.ReleaseMouse(0);
				go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				PlayerLoop.Frame();
				return "";
			}
			case "slide":
			{
				// The value is the last word; with no space sp is -1, Substring throws, and Run
				// reports an error.
				int sp = rest.LastIndexOf(' ');
				go = Find(rest.Substring(0, sp));
				UISlider slider = go == null ? null : go.GetComponent<UISlider>();
				if (slider == null) return "no slider " + rest.Substring(0, sp);
				slider.sliderValue = float.Parse(rest.Substring(sp + 1));
				PlayerLoop.Frame();
				return "";
			}
			case "key":
				// The name is matched without case, so "key escape" gives KeyCode.Escape.
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
				PlayerLoop.Frame();
				return "";
		}
		return "commands: show [PATH], click PATH, press PATH X Y, slide PATH V, key NAME, frames N, quit";
	}

	/// <summary>The active object whose path ends with the given names ("Panel/Start"); NAME#N is the
	/// N-th of the siblings named NAME.</summary>
	static GameObject Find(string path)
	{
		// Leading and trailing slashes are ignored, and roots are searched in order, so the first
		// match wins.
		string[] names = path.Trim('/').Split('/');
		foreach (GameObject root in PlayerLoop.Roots())
		{
			GameObject found = Find(root.transform, names);
			if (found != null) return found;
		}
		return null;
	}

	/// <summary>
	/// Depth-first search; an inactive object hides its whole subtree. At a node matching the last
	/// name, parents are checked against the earlier names. For "Panel/Start", a Start whose parent
	/// is Panel reaches i == 0 and matches. Only a suffix is checked, so "Start" alone matches the
	/// first active Start anywhere.
	/// </summary>
	static GameObject Find(Transform t, string[] names)
	{
		if (!t.gameObject.activeInHierarchy) return null;
		if (Named(t, names[names.Length - 1]))
		{
			Transform p = t; int i = names.Length - 1;
			while (i > 0 && p.parent != null && Named(p.parent, names[i - 1])) { p = p.parent; i--; }
			if (i == 0) return t.gameObject;
		}
		foreach (Transform c in t)
		{
			GameObject f = Find(c, names);
			if (f != null) return f;
		}
		return null;
	}

	static bool Named(Transform t, string name)
	{
		// A plain name matches any of the same-named siblings; "Start#2" matches only the second
		// of them.
		return t.name == name || name == t.name + "#" + Nth(t);
	}

	/// <summary>Which of the siblings with its name it is (from 1), 0 when the name is its own.</summary>
	static int Nth(Transform t)
	{
		// A root has no siblings to count.
		if ((object)t.parent == null) return 0;
		int n = 0, mine = 0;
		foreach (Transform s in t.parent)
			if (s.name == t.name) { n++; if (s == t) mine = n; }
		// For three children named Item this gives 1, 2 and 3; a name used once gives 0, so Show
		// adds no "#".
		return n > 1 ? mine : 0;
	}

	static void Show(Transform t, int depth, StringBuilder sb)
	{
		if (!t.gameObject.activeInHierarchy) return;
		// Each line is indented two spaces per depth.
		sb.Append(' ', depth * 2).Append(t.name);
		int nth = Nth(t);
		if (nth > 0) sb.Append('#').Append(nth);
		foreach (Component c in t.GetComponents<Component>())
		{
			if (c is UILabel) sb.Append("  \"").Append(((UILabel)c).text).Append('"');
			else if (c is UISprite && !string.IsNullOrEmpty(((UISprite)c).spriteName))
			{
				UISprite sp = (UISprite)c;
				sb.Append("  [").Append(sp.spriteName);
				if (sp.type == UISprite.Type.Filled) sb.Append(" fill=").Append(sp.fillAmount.ToString("0.##"));
				sb.Append(']');
			}
			else if (c is tk2dSprite && ((tk2dSprite)c).CurrentSpriteName != null) sb.Append("  <").Append(((tk2dSprite)c).CurrentSpriteName).Append('>');
			else if (c is UISlider) sb.Append("  slider=").Append(((UISlider)c).sliderValue.ToString("0.##"));
			else if (c is UICheckbox) sb.Append(((UICheckbox)c).isChecked ? "  (on)" : "  (off)");
		}
		// The mark tells the user that click and press will accept this object.
		if (Clickable(t.gameObject)) sb.Append("  *click*");
		sb.AppendLine();
		foreach (Transform c in t) Show(c, depth + 1, sb);
	}

	/// <summary>What NGUI's camera can touch: an active object whose collider is on (a UIButton that is
	/// off has turned its collider off).</summary>
	static bool Clickable(GameObject go)
	{
		// Only a collider on the object itself counts, not one on a child.
		Collider col = go.GetComponent<Collider>();
		return col != null && col.enabled;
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
				// A trailing number picks the N-th match, so "click Save 2" clicks the second
				// "Save" button. Otherwise the whole rest is the text, and nth is reset to 1
				// because a failed TryParse sets it to 0.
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
				// The first word is the control index and the rest is the text; "type 3" types an
				// empty string.
				GUI.Type(int.Parse(p[0]), p.Length > 1 ? p[1] : "");
				PlayerLoop.Frame();
				return "";
			}
			case "toolbar":
			{
				// Only the first toolbar in the list can be driven.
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
		// Substring matches are tried only when no button's text matches exactly. An nth outside
		// the match count gives null.
		if (exact.Count == 0) exact = GUI.controls.FindAll(c => c.kind == "button" && c.text.Contains(text));
		return nth >= 1 && nth <= exact.Count ? exact[nth - 1] : null;
	}

	static string ShowControls()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GUIControl c in GUI.controls)
		{
			// Boxes and images without text are left out.
			if ((c.kind == "box" || c.kind == "image") && c.text == "") continue;
			string text = c.text.Replace("\n", " / ");
			if (c.kind == "toolbar")
			{
				// The options are cloned so that starring the selected one does not change the
				// control's own options.
				string[] o = (string[])c.options.Clone();
				o[c.selected] = "*" + o[c.selected] + "*";
				text = string.Join(" | ", o);
			}
			sb.Append('[').Append(c.index).Append("] ").Append(c.kind).Append(": ").AppendLine(text);
		}
		return sb.ToString();
	}
}
