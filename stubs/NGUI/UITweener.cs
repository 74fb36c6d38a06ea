// Stand-in for NGUI's UITweener: the base of the tweens; moves a factor from 0 to 1 (or back) over duration
// seconds of the engine's time (unscaled when ignoreTimeScale), once, looping or ping-ponging, and disables
// itself when a one-shot play ends.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public bool ignoreTimeScale = true;

	[System.NonSerialized] float mFactor;
	[System.NonSerialized] float mDirection = 1f;

	void Start() { Sample(mFactor, false); }

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
		if (style == Style.Loop)
		{
			if (mFactor > 1f || mFactor < 0f) mFactor = Mathf.Repeat(mFactor, 1f);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = Mathf.Clamp01(2f - mFactor); mDirection = -1f; }
			else if (mFactor < 0f) { mFactor = Mathf.Clamp01(-mFactor); mDirection = 1f; }
		}
		else if ((mDirection > 0f && mFactor >= 1f) || (mDirection < 0f && mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			return;
		}
		Sample(mFactor, false);
	}

	// Starts a fresh one-shot play forward (used by the Begin helpers).
	protected void Restart(float seconds)
	{
		duration = seconds;
		style = Style.Once;
		mFactor = 0f;
		mDirection = 1f;
		if (seconds <= 0f)
		{
			mFactor = 1f;
			Sample(1f, true);
			enabled = false;
		}
		else enabled = true;
	}

	public void Sample(float factor, bool isFinished) { OnUpdate(factor, isFinished); }

	protected abstract void OnUpdate(float factor, bool isFinished);
}
