// Stand-in for NGUI's Localization and UILocalize (outside plug-in, not in the repository): texts by key from the language files that ship with the game.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInst;

	public string startingLanguage = "English";
	// One text asset per language, named after it; filled from the game's Resources/Languages/*.txt when the scene gives none.
	public TextAsset[] languages;

	Dictionary<string, string> mTexts = new Dictionary<string, string>();
	string mLanguage;

	public static Localization instance
	{
		get
		{
			if (mInst == null)
			{
				mInst = (Localization)FindObjectOfType(typeof(Localization));
				if (mInst == null)
				{
					GameObject go = new GameObject("_Localization");
					DontDestroyOnLoad(go);
					mInst = go.AddComponent<Localization>();
				}
			}
			mInst.Init();
			return mInst;
		}
	}

	void Awake()
	{
		if (mInst == null) mInst = this;
		Init();
	}

	void Init()
	{
		if (mLanguage != null) return;
		if (languages == null || languages.Length == 0)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "Languages");
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, "*.txt") : new string[0];
			Array.Sort(files, StringComparer.Ordinal);
			languages = new TextAsset[files.Length];
			for (int i = 0; i < files.Length; ++i)
				languages[i] = new TextAsset(Path.GetFileNameWithoutExtension(files[i]), File.ReadAllText(files[i]));
		}
		mLanguage = "";
		currentLanguage = PlayerPrefs.GetString("Language", startingLanguage);
	}

	// Setting it loads that language's texts and refreshes every active UILocalize; an unknown language is ignored.
	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			if (string.IsNullOrEmpty(value) || value == mLanguage) return;
			TextAsset asset = null;
			if (languages != null) foreach (TextAsset a in languages) if (a != null && a.name == value) asset = a;
			if (asset == null) { Debug.LogWarning("Localization: no language file for " + value); return; }
			mTexts = Parse(asset.text);
			mLanguage = value;
			foreach (UILocalize loc in FindObjectsOfType<UILocalize>()) loc.Localize();
		}
	}

	// Plain "key = value" lines; "//" starts a comment line; "\n" in a value is a line break.
	static Dictionary<string, string> Parse(string text)
	{
		Dictionary<string, string> d = new Dictionary<string, string>();
		foreach (string raw in text.Split('\n'))
		{
			string line = raw.Trim();
			int eq = line.IndexOf('=');
			if (line.Length == 0 || line.StartsWith("//") || eq < 1) continue;
			d[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
		return d;
	}

	public string Get(string key)
	{
		string val;
		return key != null && mTexts.TryGetValue(key, out val) ? val : key;
	}

	// The text for the key in the current language, or the key itself when it has none.
	public static string Localize(string key)
	{
		return instance != null ? instance.Get(key) : key;
	}
}

// Puts the text for its key on the label (or the sprite name on the sprite) of its object, on start, on each enable and on a language change.
public class UILocalize : MonoBehaviour
{
	public string key;
	bool mStarted;

	void Start() { mStarted = true; Localize(); }
	void OnEnable() { if (mStarted) Localize(); }

	public void Localize()
	{
		UIWidget w = GetComponent<UIWidget>();
		UILabel lbl = w as UILabel;
		UISprite sp = w as UISprite;
		// Without a key, the label's own text is looked up.
		string k = string.IsNullOrEmpty(key) && lbl != null ? lbl.text : key;
		string val = string.IsNullOrEmpty(k) ? "" : Localization.Localize(k);
		if (lbl != null) lbl.text = val;
		else if (sp != null) sp.spriteName = val;
	}
}
