// Stand-in for NGUI's UIWidget: the base of everything drawn; keeps colour, alpha, depth and pivot.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{

	[SerializeField] Color mColor = Color.white;

	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public Transform cachedTransform { get { return transform; } }

	/// <summary>Sizes the widget to its pixels on screen; nothing is drawn here, so the size stays as set.</summary>
	public virtual void MakePixelPerfect() { }
}
