// Stand-in for NGUI's UISlider: a 0..1 value shown by sizing the foreground (or filling it, for a filled sprite)
// out of fullSize; reports changes as functionName(value) to the eventReceiver; the arrow keys along its
// direction step it.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public enum Direction { Horizontal}

	public Transform foreground;
	public Direction direction = Direction.Horizontal;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	public int numberOfSteps;
	/// <summary>The foreground's size at value 1 (taken from the foreground when left at zero).</summary>
	public Vector2 fullSize = Vector2.zero;
	[SerializeField] float rawValue = 1f;

	public float sliderValue
	{
		get { return Stepped(rawValue); }
		set { Set(value); }
	}

	void Start() { UpdateVisual(); }

	float Stepped(float v)
	{
		if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
		return v;
	}

	void Set(float value)
	{
		float before = sliderValue;
		rawValue = Mathf.Clamp01(value);
		UpdateVisual();
		if (sliderValue != before && eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, sliderValue, SendMessageOptions.DontRequireReceiver);
	}

	void UpdateVisual()
	{
		if (foreground == null) return;
		float v = sliderValue;
		UIFilledSprite filled = foreground.GetComponent<UIFilledSprite>();
		if (filled != null) { filled.fillAmount = v; return; }
		Vector3 s = foreground.localScale;
		if (fullSize == Vector2.zero) fullSize = s;
		if (direction == Direction.Horizontal) foreground.localScale = new Vector3(fullSize.x * v, fullSize.y, s.z);
		else foreground.localScale = new Vector3(fullSize.x, fullSize.y * v, s.z);
	}

	void OnKey(KeyCode key)
	{
		if (!enabled) return;
		float step = numberOfSteps > 1 ? 1f / (numberOfSteps - 1) : 0.125f;
		if (direction == Direction.Horizontal)
		{
			if (key == KeyCode.LeftArrow) Set(rawValue - step);
			else if (key == KeyCode.RightArrow) Set(rawValue + step);
		}
		else
		{
			if (key == KeyCode.DownArrow) Set(rawValue - step);
			else if (key == KeyCode.UpArrow) Set(rawValue + step);
		}
	}
}
