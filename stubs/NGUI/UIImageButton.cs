// Stand-in for NGUI's UIImageButton: swaps its sprite between the normal, hover and pressed names.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;

	void Awake() { if (target == null) target = GetComponentInChildren<UISprite>(); }
	void OnEnable() { Show(UICamera.IsHighlighted(gameObject) ? hoverSprite : normalSprite); }
	void OnHover(bool isOver) { if (enabled) Show(isOver ? hoverSprite : normalSprite); }
	void OnPress(bool pressed)
	{
		if (enabled) Show(pressed ? pressedSprite : UICamera.IsHighlighted(gameObject) ? hoverSprite : normalSprite);
	}

	void Show(string sprite)
	{
		if (target == null || string.IsNullOrEmpty(sprite)) return;
		target.spriteName = sprite;
		target.MakePixelPerfect();
	}
}
