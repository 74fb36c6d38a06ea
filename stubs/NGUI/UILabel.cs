// Stand-in for NGUI's UILabel: keeps its text, font, colour, line width and line count (nothing is drawn).
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] UIFont mFont;
	[SerializeField] string mText = "";
	[SerializeField] int mMaxLineWidth;
	[SerializeField] int mMaxLineCount;

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public UIFont font { get { return mFont; } set { mFont = value; } }
	/// <summary>Width in pixels past which the text wraps; 0 means it never wraps.</summary>
	public int lineWidth { get { return mMaxLineWidth; } set { mMaxLineWidth = value; } }
	/// <summary>Lines shown at most; 0 means any number.</summary>
	public int maxLineCount { get { return mMaxLineCount; } set { mMaxLineCount = value; } }
}
