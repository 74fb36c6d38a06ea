// Stand-in for NGUI's UILocalize: sets its label's text (or its sprite's name) from Localization.Get(key)
// when started, enabled, given a new key, or told the language changed.
using System.Collections.Generic;
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	static readonly List<UILocalize> live = new List<UILocalize>();

	[SerializeField] string mKey = "";
	[System.NonSerialized] string mLanguage;
	[System.NonSerialized] bool mStarted;

	/// <summary>The localization key; setting it shows the key's text at once.</summary>
	public string key
	{
		get { return mKey; }
		set { mKey = value; Localize(); }
	}

	void OnEnable()
	{
		live.Add(this);
		if (mStarted) Localize();
	}
	void OnDisable() { live.Remove(this); }
	void Start() { mStarted = true; Localize(); }

	/// <summary>Sent by Localization through UIRoot.Broadcast when the language changes.</summary>
	void OnLocalize(Localization loc)
	{
		if (loc == null) loc = Localization.instance;
		if (enabled && mLanguage != loc.currentLanguage) Localize();
	}

	internal static void LocalizeAll()
	{
		foreach (UILocalize l in live.ToArray())
			if (l != null && l.enabled) l.Localize();
	}

	/// <summary>Shows the key's text in the current language; with no key, the label's own text is taken as the key.</summary>
	public void Localize()
	{
		Localization loc = Localization.instance;
		UILabel label = GetComponent<UILabel>();
		UISprite sprite = GetComponent<UISprite>();
		if (string.IsNullOrEmpty(mKey) && label != null && mLanguage == null) mKey = label.text;
		string value = string.IsNullOrEmpty(mKey) ? "" : loc.Get(mKey);
		if (label != null) label.text = value;
		else if (sprite != null) sprite.spriteName = value;
		mLanguage = loc.currentLanguage;
	}
}
