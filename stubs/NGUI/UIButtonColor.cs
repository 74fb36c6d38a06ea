// Stand-in for NGUI's UIButtonColor: tweens the target widget's colour to hover when hovered or selected, to
// pressed while pressed, and back to its starting colour.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
	public Color pressed = Color.grey;
	public float duration = 0.2f;

	[System.NonSerialized] Color mColor;
	[System.NonSerialized] bool mStarted;

	void Start() { Init(); }

	void Init()
	{
		if (mStarted) return;
		mStarted = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		mColor = w != null ? w.color : Color.white;
	}

	void OnHover(bool isOver)
	{
		if (!enabled) return;
		Init();
		Tween(isOver ? hover : mColor);
	}

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		Init();
		Tween(isPressed ? pressed : UICamera.IsHighlighted(gameObject) ? hover : mColor);
	}

	void OnDisable()
	{
		if (!mStarted || tweenTarget == null) return;
		TweenColor tc = tweenTarget.GetComponent<TweenColor>();
		if (tc == null) return;
		tc.color = mColor;
		tc.enabled = false;
	}

	void Tween(Color c) { if (tweenTarget != null) TweenColor.Begin(tweenTarget, duration, c); }
}
