// Stand-in for Unity's immediate-mode GUI (GUI.*). Each OnGUI pass records the controls it draws
// (kind, text, place in the pass); input given between passes (a click, typed text, a toolbar choice)
// is delivered to the control at that place in the next pass, as a mouse or key event would be.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyle
	{
		/// <summary>Size of a text in a plain font: 7 px a character, 20 px a line.</summary>
		public Vector2 CalcSize(GUIContent content)
		{
			string s = content == null || content.text == null ? "" : content.text;
			int w = 0;
			foreach (string line in s.Split('\n')) w = Math.Max(w, line.Length);
			return new Vector2(w * 7 + 4, 20 * s.Split('\n').Length);
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	/// <summary>One control drawn in the last pass.</summary>
	public sealed class GUIControl
	{
		public int index;
		public string kind;
		public string text;
		public int selected;
		public string[] options;
	}

	public static class GUI
	{
		static GUISkin defaultSkin = new GUISkin();
		static GUISkin _skin;
		static List<GUIControl> current = new List<GUIControl>();
		static int pendingClick = -1;
		static int pendingIndex = -1;
		static string pendingText;
		static int pendingChoice = -1;

		/// <summary>The controls of the last finished pass.</summary>
		public static List<GUIControl> controls { get; private set; } = new List<GUIControl>();

		public static GUISkin skin { get { return _skin ?? defaultSkin; } set { _skin = value; } }
		public static bool changed { get; set; }

		/// <summary>Input for the next pass: click the control at that place.</summary>
		public static void Click(int index) { pendingClick = index; }
		/// <summary>Input for the next pass: type a text into the text field at that place.</summary>
		public static void Type(int index, string text) { pendingIndex = index; pendingText = text; }
		/// <summary>Input for the next pass: choose an entry of the toolbar at that place.</summary>
		public static void Choose(int index, int choice) { pendingIndex = index; pendingChoice = choice; }

		internal static void BeginPass() { current = new List<GUIControl>(); }
		internal static void EndPass()
		{
			controls = current;
			pendingClick = pendingIndex = pendingChoice = -1;
			pendingText = null;
		}

		static GUIControl Add(string kind, string text)
		{
			GUIControl c = new GUIControl { index = current.Count, kind = kind, text = text ?? "" };
			current.Add(c);
			return c;
		}

		public static void Label(Rect position, string text) { Add("label", text); }
		public static void Box(Rect position, string text) { Add("box", text); }
		public static void Box(Rect position, Texture image) { Add("image", image == null ? "" : image.name); }
		public static bool Button(Rect position, string text)
		{
			GUIControl c = Add("button", text);
			if (c.index != pendingClick) return false;
			changed = true;
			return true;
		}
		public static string TextField(Rect position, string text)
		{
			GUIControl c = Add("field", text);
			if (c.index != pendingIndex || pendingText == null) return text;
			c.text = pendingText;
			if (pendingText != text) changed = true;
			return pendingText;
		}
		public static int Toolbar(Rect position, int selected, string[] texts)
		{
			GUIControl c = Add("toolbar", string.Join(" | ", texts));
			c.options = texts;
			c.selected = selected;
			if (c.index != pendingIndex || pendingChoice < 0) return selected;
			changed = true;
			c.selected = pendingChoice;
			return pendingChoice;
		}
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) { return scrollPosition; }
		public static void EndScrollView() { }
	}
}
