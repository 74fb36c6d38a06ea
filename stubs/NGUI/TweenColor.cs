// Stand-in for NGUI's TweenColor: moves the colour of the object's widget (or light, or renderer material)
// from "from" to "to" over the tween's duration.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	/// <summary>The colour being tweened.</summary>
	public Color color
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) return w.color;
			Light l = GetComponent<Light>();
			if (l != null) return l.color;
			Renderer r = GetComponent<Renderer>();
			return r != null ? r.material.color : Color.black;
		}
		set
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) { w.color = value; return; }
			Light l = GetComponent<Light>();
			if (l != null) { l.color = value; return; }
			Renderer r = GetComponent<Renderer>();
			if (r != null) r.material.color = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) { color = Color.Lerp(from, to, factor); }

	/// <summary>Tweens the object's colour from what it is now to the given colour over duration seconds.</summary>
	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = go.GetComponent<TweenColor>();
		if (comp == null) comp = go.AddComponent<TweenColor>();
		comp.from = comp.color;
		comp.to = color;
		comp.Restart(duration);
		return comp;
	}
}
