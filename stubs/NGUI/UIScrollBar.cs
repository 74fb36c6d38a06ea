// Stand-in for NGUI's UIScrollBar: a 0..1 scroll position and the bar's relative size; reports position
// changes as functionName(this scroll bar) to the eventReceiver.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnScrollBarChange";
	[SerializeField] float mScroll;

	public float scrollValue
	{
		get { return mScroll; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mScroll) return;
			mScroll = v;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, this, SendMessageOptions.DontRequireReceiver);
		}
	}
}
