using UnityEngine;

/// <summary>
/// Optional per-target tuning read by CameraScrolling; distanceModifier is not read there.
/// </summary>
public class CameraTargetAttributes : MonoBehaviour
{
	//shift the height of the target for camera calculation without moving the target
	public float heightOffset = 0f;
	//set to 0 to ignore, > 0 to push the camera towards the direction the target is going
	public float distanceModifier = 1.0f;
	//the range to look ahead in a direction based on the target's velocity (0 to ingore look ahead)
	public float velocityLookAhead = 0.15f;
	//allow the look ahead to scroll the camera only so far (to prevent hugging)
	public Vector2 maxLookAhead = new Vector2(3f, 3f);
}
