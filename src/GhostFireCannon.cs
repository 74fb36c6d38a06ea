/*
 * Moves a projectile along its own local negative x at speed units per second, once initFire
 * reparents it under DynamicLayerEnemy and sets shoot. After 5 seconds of flight it destroys
 * itself at once.
 */
using UnityEngine;

public class GhostFireCannon : MonoBehaviour {
	
	[System.NonSerialized]
	public float speed;
	
	private float startTime;
	public bool shoot;
	private float destroyTimeCount = 5f;
	
	void Awake() {
		shoot = false;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void initFire(float speed) {
		this.speed = speed;
		GameObject dynamicLayer = GameObject.Find("DynamicLayerEnemy");
		gameObject.transform.parent = dynamicLayer.transform;
		shoot = true;
		startTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (shoot) {
			startTime += Time.deltaTime;
			if (startTime > destroyTimeCount) {
				DestorySelf();
				return;
			}
			Vector4 v = new Vector4(transform.position.x, transform.position.y, transform.position.z, 1);
			// The round trip through local space makes each step follow the object's own rotation
			// and scale.
			v = transform.worldToLocalMatrix * v;
			v.x = v.x - Time.deltaTime * speed;
			v = transform.localToWorldMatrix * v;
			transform.position = new Vector3(v.x, v.y, v.z);
		}
	}
	
	public void DestorySelf() {
		DestroyImmediate(gameObject);
	}
}
