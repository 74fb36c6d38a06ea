using UnityEngine;

/// <summary>
/// Spins its object about z while enabled, as the highlight rings of the UI do.
/// </summary>
public class AutoRotation : MonoBehaviour
{
	// degrees a second
	public float speed = 90f;

	void Update()
	{
		transform.Rotate(0f, 0f, speed * Time.deltaTime);
	}
}
