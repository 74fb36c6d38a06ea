// Stand-in for NGUI's UIButtonKeys: keyboard and controller navigation; the arrow keys (OnKey from UICamera)
// move UICamera.selectedObject to the linked button, and startsSelected selects this one when it starts and
// nothing active is selected.
using UnityEngine;

public class UIButtonKeys : MonoBehaviour
{
	public bool startsSelected;
	public UIButtonKeys selectOnUp;
	public UIButtonKeys selectOnDown;
	public UIButtonKeys selectOnLeft;
	public UIButtonKeys selectOnRight;

	[System.NonSerialized] bool mStarted;

	void Start()
	{
		mStarted = true;
		SelectIfNone();
	}

	void OnEnable() { if (mStarted) SelectIfNone(); }

	void SelectIfNone()
	{
		GameObject sel = UICamera.selectedObject;
		if (startsSelected && (sel == null || !sel.activeInHierarchy)) UICamera.selectedObject = gameObject;
	}

	void OnKey(KeyCode key)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		switch (key)
		{
			case KeyCode.UpArrow: Go(selectOnUp); break;
			case KeyCode.DownArrow: Go(selectOnDown); break;
			case KeyCode.LeftArrow: Go(selectOnLeft); break;
			case KeyCode.RightArrow: Go(selectOnRight); break;
			case KeyCode.Tab:
				if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) Go(selectOnLeft != null ? selectOnLeft : selectOnUp);
				else Go(selectOnRight != null ? selectOnRight : selectOnDown);
				break;
		}
	}

	static void Go(UIButtonKeys next)
	{
		if (next != null && next.gameObject.activeInHierarchy) UICamera.selectedObject = next.gameObject;
	}
}
