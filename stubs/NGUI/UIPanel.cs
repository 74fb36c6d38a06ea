// Stand-in for NGUI's UIPanel: the widget container; keeps its clipping rectangle (centre x, y and size z, w).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] Vector4 mClipRange;

	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }
}
