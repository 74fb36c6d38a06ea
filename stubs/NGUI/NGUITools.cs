// Stand-in for NGUI's NGUITools: the helpers the game calls.
using UnityEngine;

public static class NGUITools
{
	/// <summary>The camera that draws the layer: a UI camera first, then any enabled camera whose culling mask has it.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		foreach (UICamera uc in UICamera.list)
		{
			Camera c = uc.GetComponent<Camera>();
			if (c != null && (c.cullingMask & mask) != 0) return c;
		}
		foreach (Camera c in Camera.allCameras)
			if ((c.cullingMask & mask) != 0) return c;
		return null;
	}
}
