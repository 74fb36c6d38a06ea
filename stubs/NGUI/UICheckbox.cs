// Stand-in for NGUI's UICheckbox: a toggle flipped by clicks; shows its check sprite when checked, unchecks the
// other boxes under the same radioButtonRoot, and sends functionName(isChecked) to the eventReceiver on a change.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public UISprite checkSprite;
	public bool startsChecked = true;
	public Transform radioButtonRoot;
	public bool optionCanBeNone;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	[System.NonSerialized] bool mChecked = true;
	[System.NonSerialized] bool mStarted;

	/// <summary>Whether it is checked; in a radio group a box can be unchecked only by checking another one,
	/// unless optionCanBeNone. Before Start it only sets the starting state.</summary>
	public bool isChecked
	{
		get { return mStarted ? mChecked : startsChecked; }
		set { if (!mStarted || radioButtonRoot == null || value || optionCanBeNone) Set(value); }
	}

	void Start()
	{
		if (eventReceiver == null) eventReceiver = gameObject;
		mChecked = startsChecked;
		mStarted = true;
		ShowCheck();
	}

	void OnClick() { if (enabled) isChecked = !isChecked; }

	void Set(bool state)
	{
		if (!mStarted)
		{
			startsChecked = state;
			mChecked = state;
			ShowCheck();
			return;
		}
		if (mChecked == state) return;
		if (state && radioButtonRoot != null)
			foreach (UICheckbox other in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				if (other != this && other.radioButtonRoot == radioButtonRoot) other.Set(false);
		mChecked = state;
		ShowCheck();
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
	}

	void ShowCheck() { if (checkSprite != null) checkSprite.alpha = mChecked ? 1f : 0f; }
}
