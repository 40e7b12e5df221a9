// Stand-in for NGUI 2.x Localization: key = value texts per language, loaded from a Resources text
// asset named after the language.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Setting currentLanguage loads the text asset of that name (from the "languages" field
/// if one there has that name, else Resources.Load(name, typeof(TextAsset))) and reads its
/// "key = value" lines ("//" lines are comments, "\n" in a value is a line break). Get(key) returns
/// the value, or the key when there is none. The instance is the one in the scene, or one made on
/// first use (an object "_Localization"). Start loads startingLanguage when nothing is loaded yet.</summary>
public class Localization : MonoBehaviour
{
	static Localization mInst;

	public static Localization instance
	{
		get
		{
			if (!StandInScene.Alive(mInst))
			{
				mInst = UnityEngine.Object.FindObjectOfType<Localization>();
				if (mInst == null)
				{
					GameObject go = new GameObject("_Localization");
					UnityEngine.Object.DontDestroyOnLoad(go);
					mInst = go.AddComponent<Localization>();
				}
			}
			return mInst;
		}
	}

	public string startingLanguage = "English";
	public TextAsset[] languages;

	Dictionary<string, string> mDictionary = new Dictionary<string, string>();
	string mLanguage;

	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			if (mLanguage == value) return;
			startingLanguage = value;
			if (!string.IsNullOrEmpty(value))
			{
				if (languages != null)
					foreach (TextAsset asset in languages)
						if (asset != null && asset.name == value) { Load(asset); return; }
				TextAsset txt = Resources.Load(value, typeof(TextAsset)) as TextAsset;
				if (txt != null) { Load(txt); return; }
				Debug.LogWarning("Localization: no text asset named " + value);
			}
			mLanguage = value;
			mDictionary.Clear();
		}
	}

	void Awake()
	{
		// A second Localization removes itself (NGUI removes its whole object; only the component
		// goes here, so that a stray copy cannot take other scripts with it).
		if (!StandInScene.Alive(mInst) || mInst == this) mInst = this;
		else Destroy(this);
	}
	void OnEnable() { if (!StandInScene.Alive(mInst)) mInst = this; }
	void OnDestroy() { if (mInst == this) mInst = null; }
	void Start()
	{
		if (mLanguage == null && !string.IsNullOrEmpty(startingLanguage)) currentLanguage = startingLanguage;
	}

	void Load(TextAsset asset)
	{
		mLanguage = asset.name;
		mDictionary = Read(asset.text);
	}

	static Dictionary<string, string> Read(string text)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		char[] separator = { '=' };
		foreach (string raw in (text ?? "").Split('\n'))
		{
			string line = raw.TrimEnd('\r');
			if (line.Length == 0 || line.StartsWith("//")) continue;
			string[] split = line.Split(separator, 2, StringSplitOptions.RemoveEmptyEntries);
			if (split.Length == 2)
				dict[split[0].Trim()] = split[1].Trim().Replace("\\n", "\n");
		}
		return dict;
	}

	/// <summary>The text for key in the current language (a "key Mobile" entry first, as NGUI does on
	/// phones), or key itself.</summary>
	public string Get(string key)
	{
		if (key == null) return null;
		string val;
		if (mDictionary.TryGetValue(key + " Mobile", out val)) return val;
		return mDictionary.TryGetValue(key, out val) ? val : key;
	}
}
