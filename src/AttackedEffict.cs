using UnityEngine;

/// <summary>
/// One hit effect to spawn where an attack lands, scattered inside a circle and turned by a random
/// angle so repeated hits do not stack on one spot.
/// </summary>
[System.Serializable]
public class AttackedEffict
{
	public GameObject attackedEffict;
	public float radius = 0.5f;
	public float angle = 30f;

	/// <summary>
	/// A random point within radius of the centre, on the centre's depth.
	/// </summary>
	public Vector3 RandCircle(Vector3 center)
	{
		Vector2 offset = Random.insideUnitCircle * radius;
		return new Vector3(center.x + offset.x, center.y + offset.y, center.z);
	}

	/// <summary>
	/// The rotation turned about z by up to angle either way.
	/// </summary>
	public Quaternion RandRotion(Quaternion rotation)
	{
		return rotation * Quaternion.Euler(0f, 0f, Random.Range(-angle, angle));
	}
}
