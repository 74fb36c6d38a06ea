// Stand-in for NGUI's UITextList: a scrolling list of paragraphs shown in its label, oldest dropped past maxEntries.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
	public UILabel textLabel;
	public int maxEntries = 50;

	readonly List<string> mParagraphs = new List<string>();

	void Awake() { if (textLabel == null) textLabel = GetComponentInChildren<UILabel>(); }

	/// <summary>The paragraphs shown, oldest first.</summary>
	public IList<string> paragraphs { get { return mParagraphs.AsReadOnly(); } }

	public void Add(string text)
	{
		mParagraphs.Add(text ?? "");
		while (maxEntries > 0 && mParagraphs.Count > maxEntries) mParagraphs.RemoveAt(0);
		Show();
	}

	void Show() { if (textLabel != null) textLabel.text = string.Join("\n", mParagraphs); }
}
