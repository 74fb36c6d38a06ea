/*
 * Moves a projectile along x at the camera track's speed plus its own. It is destroyed when it is
 * more than 20 units from the camera centre or when it touches an enemy.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	private CameraTracker track;
	public float speed = 5;
	
	// Use this for initialization
	void Awake () {
		
	}
	
	void Start () {
		track = GameObject.Find("Camera Track").GetComponent<CameraTracker>();
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector4 temppos = transform.position;

		// For example, with a track speed of 3, a speed of 5 and a deltaTime of 0.02, x grows by
		// 0.16 this frame.
		temppos.x += (track.speed + speed) * Time.deltaTime;	//这样可以和prefab设计的项目相适合。
		transform.position = temppos;

		float halflength =  Vector3.Distance(track.GetCameraCenterPos(), transform.position);
		if(halflength > 20){
			Destroy(gameObject);
		}
	
	}
	void OnTriggerEnter(Collider other){
		if(other.tag == "enemy"){
			BoxCollider bc = gameObject.GetComponent<BoxCollider>();

			bc.enabled = false;

			Destroy(gameObject);
		}
	}
}
