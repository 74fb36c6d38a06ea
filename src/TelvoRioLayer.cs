using UR.Utility;
using UnityEngine;

[AddComponentMenu("TelvoRio/Layer")]
[ExecuteInEditMode]
public class TelvoRioLayer : MonoBehaviour
{
	//Hide the public field "offset" from the Inspector
	[System.NonSerialized]
	public int offset = 0;

	[System.NonSerialized]
	public LayerType layerType = LayerType.BackGroundLayer;

	[System.NonSerialized]
	public LayerLevel layerLevel = LayerLevel.Level5;

	
	//Change the position of the game object based on the layerType and layerLevel
	public void UpdatePosition()
	{
		// Depth is layer type plus level plus 0.5, with offset adding hundredths so up to 50
		// offsets stay inside one level.
		transform.position = new Vector3 (transform.position.x, transform.position.y, 
										  (byte)layerType + (byte)layerLevel + 0.5f + offset * 0.01f);
	
	}
}
