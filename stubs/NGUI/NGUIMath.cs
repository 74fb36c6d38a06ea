// Stand-in for NGUI's NGUIMath: the helpers the game calls.
using UnityEngine;

public static class NGUIMath
{
	/// <summary>Direct3D 9 (the Windows players) samples texels half a pixel off: there a widget of even pixel
	/// size is moved back half a pixel on that axis so it lands on whole pixels. Other platforms need no shift.</summary>
	public static Vector3 ApplyHalfPixelOffset(Vector3 pos, Vector3 scale)
	{
		RuntimePlatform p = Application.platform;
		if (p != RuntimePlatform.WindowsPlayer && p != RuntimePlatform.WindowsEditor) return pos;
		if (Mathf.RoundToInt(scale.x) % 2 == 0) pos.x -= 0.5f;
		if (Mathf.RoundToInt(scale.y) % 2 == 0) pos.y -= 0.5f;
		return pos;
	}
}
