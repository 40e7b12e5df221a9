// Stand-in for UnityEngine.Resources: finds assets in every folder named Resources under
// Application.dataPath. Text files are TextAssets, *.prefab files are prefab descriptions (see
// Prefabs.cs), *.clip files are sound placeholders holding their length; art that is not there is a
// blank placeholder when a texture or sound is asked for; anything else that is missing is null.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		static readonly string[] textExt = { ".txt", ".json", ".xml", ".bytes", ".csv" };

		internal static void ClearCache() { prefabs.Clear(); }

		static IEnumerable<string> Roots()
		{
			if (!Directory.Exists(Application.dataPath)) yield break;
			foreach (string d in Directory.EnumerateDirectories(Application.dataPath, "Resources", SearchOption.AllDirectories))
				yield return d;
		}

		static Object FromFile(string file, string name)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			if (Array.IndexOf(textExt, ext) >= 0) return new TextAsset { name = name, text = File.ReadAllText(file) };
			if (ext == ".prefab")
			{
				Object p;
				if (!prefabs.TryGetValue(file, out p)) prefabs[file] = p = Prefabs.Load(file);
				return p;
			}
			if (ext == ".clip")
			{
				float len;
				float.TryParse(File.ReadAllText(file).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out len);
				return new AudioClip { name = name, length = len };
			}
			if (ext == ".png" || ext == ".jpg" || ext == ".tga") return new Texture2D { name = name };
			return null;
		}

		static bool Fits(Object o, Type type) { return o != null && (type == null || type.IsInstanceOfType(o)); }

		public static Object Load(string path) { return Load(path, null); }
		public static Object Load(string path, Type type)
		{
			string name = Path.GetFileName(path);
			foreach (string root in Roots())
			{
				string dir = Path.GetDirectoryName(Path.Combine(root, path));
				if (!Directory.Exists(dir)) continue;
				foreach (string file in Directory.GetFiles(dir, name + ".*"))
				{
					if (Path.GetFileNameWithoutExtension(file) != name) continue;
					Object o = FromFile(file, name);
					if (Fits(o, type)) return o;
				}
			}
			if (type != null && typeof(Texture).IsAssignableFrom(type)) return new Texture2D { name = name };
			if (type == typeof(AudioClip)) return new AudioClip { name = name };
			return null;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, null); }
		public static Object[] LoadAll(string path, Type type)
		{
			List<Object> l = new List<Object>();
			foreach (string root in Roots())
			{
				string dir = Path.Combine(root, path);
				if (!Directory.Exists(dir)) continue;
				foreach (string file in Directory.GetFiles(dir))
				{
					Object o = FromFile(file, Path.GetFileNameWithoutExtension(file));
					if (Fits(o, type)) l.Add(o);
				}
			}
			return l.ToArray();
		}

		public static void UnloadUnusedAssets() { }

		/// <summary>A prefab part (PATH.part) that a prefab includes.</summary>
		internal static System.Text.Json.JsonElement Part(string path)
		{
			foreach (string root in Roots())
			{
				string file = Path.Combine(root, path + ".part");
				if (File.Exists(file)) return Prefabs.Parse(file);
			}
			throw new Exception("prefab: no part " + path);
		}
	}
}
