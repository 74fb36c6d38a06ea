// Stand-in for NGUI's Localization: the key-to-text table of the current language, read from the text asset
// Resources/Localization/<language> (lines "key = value"; blank lines and lines starting with // are skipped).
// Changing the language tells every UILocalize and broadcasts OnLocalize through the UI roots.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInstance;

	readonly Dictionary<string, string> mDictionary = new Dictionary<string, string>();
	[System.NonSerialized] string mLanguage;

	/// <summary>The scene's Localization, or a new one on its own object kept across scene loads.</summary>
	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = (Localization)FindObjectOfType(typeof(Localization));
				if (mInstance == null)
				{
					GameObject go = new GameObject("Localization");
					DontDestroyOnLoad(go);
					mInstance = go.AddComponent<Localization>();
				}
			}
			return mInstance;
		}
	}

	void Awake() { if (mInstance == null) mInstance = this; }
	void OnDestroy() { if (mInstance == this) mInstance = null; }

	/// <summary>The language in use; setting another one loads it and updates the localized labels.</summary>
	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			if (mLanguage == value) return;
			mLanguage = value;
			mDictionary.Clear();
			TextAsset asset = string.IsNullOrEmpty(value) ? null : Resources.Load("Localization/" + value, typeof(TextAsset)) as TextAsset;
			if (asset != null && asset.text != null) Parse(asset.text);
			else if (!string.IsNullOrEmpty(value)) Debug.LogWarning("Localization: language '" + value + "' not found");
			UILocalize.LocalizeAll();
			UIRoot.Broadcast("OnLocalize", this);
		}
	}

	void Parse(string text)
	{
		foreach (string raw in text.Split('\n'))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("//")) continue;
			int eq = line.IndexOf('=');
			if (eq < 0) continue;
			mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
		}
	}

	/// <summary>The text for the key in the current language, or the key itself when the language lacks it.</summary>
	public string Get(string key)
	{
		string value;
		if (key != null && mDictionary.TryGetValue(key, out value)) return value;
		return key;
	}
}
