using UnityEngine;


/// <summary>
/// Attach to a UI Label to make it type out its contents.
/// </summary>

public class UITypeWriter : MonoBehaviour {
    public GameObject nextButton;
    public WindowDialogue window;
	public int charsPerSecond = 40;
	UILabel mLabel;
	
	string mText = string.Empty;
	int mOffset = 0;
	float mNextChar = 0f;

    void Awake(){
    }

    /// <summary>
    /// Must run after the label text is set; it wraps the full text once and types from the start.
    /// </summary>
    public void Init(){
        GlobalSystemData.SetActive(nextButton, false);
        mOffset = 0;
        mNextChar = 0f;
        mLabel = GetComponent<UILabel>();
		// Width is divided by the label's x scale because wrapping works in unscaled font units.
		mText = mLabel.font.WrapText(mLabel.text, mLabel.lineWidth / mLabel.cachedTransform.localScale.x, 99,true);
    }

	void Update ()
	{
		if (mOffset < mText.Length)
		{
			if (mNextChar <= Time.time)
			{
				// Clamped so a zero or negative setting cannot divide by zero.
				charsPerSecond = Mathf.Max(1, charsPerSecond);

				// Periods are pauses
				float delay = 1f / charsPerSecond;
                char ch = mText[mOffset];
                if(ch=='.' || ch=='!' || ch=='?'){
                    // Sentence-ending punctuation holds four times the normal per-character delay.
                    delay *=4;
                }

                // A backslash is skipped together with the character that follows it.
                if(ch=='\\'){
                    mOffset++;
                }
				// Code symbol '[' followed by '-' is NOT a symbol (in order to add text like [12,-1]
				if (ch == '[' && mText[mOffset + 1] != '-')
				{
					mOffset += 7;
				}
				else if (ch == '[')
				{
					mOffset += 2;
				}
				else
				{
					mNextChar = Time.time + delay;
					mLabel.text = mText.Substring(0, ++mOffset);
				}
			}
		}
		else
		{
            // Done: resets, shows the next button, tells the dialogue window, and disables itself
            // until re-enabled.
            mOffset = 0;
            mNextChar = 0f;
            GlobalSystemData.SetActive(nextButton, true);
            window.typeOver = true;
            enabled =false;
		}
	}

    /// <summary>
    /// Jumps near the end so the next typed step reveals the whole text at once; on empty text the
    /// offset goes to -1.
    /// </summary>
    public void Skip(){
        mOffset = mText.Length-1;
    }
}
