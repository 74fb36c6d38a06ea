// Stand-in for the CC_RadialBlur camera image effect: keeps the blur settings set on it, draws nothing.
using UnityEngine;

public class CC_RadialBlur : MonoBehaviour
{
	/// <summary>Blur strength.</summary>
	public float amount = 0.1f;
	/// <summary>Blur centre in viewport coordinates.</summary>
	public Vector2 center = new Vector2(0.5f, 0.5f);
}
