/*
 * Moves this object each frame by a weighted mix of seek, flock and wander steering from the
 * attached SteeringBehaviour, so it hovers near its parent among the other fires. Start must run
 * first, since it caches the steering component and the parent position that Update reads.
 */
using UnityEngine;

public class Boid : MonoBehaviour {

	public GameObject[] otherFires;
	public float space;
	public float maxSpeed;

	[System.NonSerialized]
	public SteeringBehaviour steeringBehaviour;

	private Vector3 parentPos = Vector3.zero;
	public Vector3 velocity = Vector3.zero;

	public float optimazationFactor = 0.5f;
	public Vector3 optimazationVector = Vector3.zero;
	public float wanderWeight = 0.2f;
	public float flockWeight = 0.5f;
	public float followWeight = 4.5f;

	// Use this for initialization
	void Start () {
		GameObject dynamicLayer = GameObject.Find("DynamicLayer");
		dynamicLayer.GetComponent<exLayer>().InsertAt(0, gameObject.GetComponent<exLayer>());
		dynamicLayer.GetComponent<exLayer>().Dirty();
		// Captured once, so seek pulls toward where the parent stood at Start, not where it moves
		// later.
		parentPos = transform.parent.transform.position;
		steeringBehaviour = GetComponent<SteeringBehaviour>();
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 seek = steeringBehaviour.steerForSeek(parentPos, velocity);
		Vector3 flocking = steeringBehaviour.steerForFlock(otherFires, space, parentPos);
		Vector3 wander = steeringBehaviour.steerForWander();
		// With the default weights, seeking the parent (4.5) outweighs flocking (0.5) and wander
		// (0.2).
		Vector3 steering = (wanderWeight * wander + flockWeight * flocking + followWeight * seek) * Time.deltaTime;
		steering.z = 0;

		steeringBehaviour.TruncateLength(steering, maxSpeed * Time.deltaTime);

		transform.position += steering;
	}
}
