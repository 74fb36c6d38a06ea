/*
 * Moves a falling face projectile and handles its hits. initFire sets the speed, moves the face
 * into the enemy layer, arms its attack child and starts the fall. Update then moves it each frame
 * until destroyTimeCount seconds have passed. Touching the player plays a hit effect and returns
 * the face to its pool or destroys it. Touching ground or walls plays a ground effect, disarms it
 * and stops it where it lies.
 */
using UnityEngine;

public class FallingFace : MonoBehaviour {
	[System.NonSerialized]
	public float angle;
	[System.NonSerialized]
	public float speed;
	
	public float destroyTimeCount = 4f;
	private float startTime;

	[System.NonSerialized]
	public bool shoot;

	public GameObject attack;

	public GameObject hitDestroyEffect;
	public GameObject groundDestroyEffect;


	// Use this for initialization
	void Awake () {
		shoot = false;
		GlobalSystemData.SetActiveRecursively(attack, false);
	}

	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {
		if (shoot)
		{
			startTime += Time.deltaTime;
			if (startTime > destroyTimeCount) {
				DestorySelf();
				return;
			}
			// The move is done in the object's local space, so the fall follows its own rotation
			// and scale rather than world down.
			Vector4 position = new Vector4(transform.position.x, transform.position.y, transform.position.z, 1f);
			position = transform.worldToLocalMatrix*position;
			position.y -= Time.deltaTime*speed;
			position = transform.localToWorldMatrix*position;
			transform.position = new Vector3(position.x, position.y, position.z);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player"){
			Instantiate(hitDestroyEffect, 
						new Vector3(other.gameObject.transform.position.x, other.gameObject.transform.position.y, other.gameObject.transform.position.z - 0.1f), 
						new Quaternion());
			gameObject.GetComponent<BoxCollider>().enabled = false;
			GlobalSystemData.SetActiveRecursively(attack, false);

			// Objects with a pool go back to ResourceManager under their name; others are
			// destroyed.
			if (ResourceManager.Instance.CheckPool(gameObject.name) == true) {
				ResourceManager.Instance.ReturnResource(gameObject, gameObject.name);
			}
			else {
				Destroy(gameObject);
			}

		}
			
		if (other.tag == "ground" || other.tag == "floor2" || other.tag == "wall1" || other.tag == "wall2"){
			Instantiate(groundDestroyEffect,
						new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.1f), 
						new Quaternion());
			gameObject.GetComponent<BoxCollider>().enabled = false;
			GlobalSystemData.SetActiveRecursively(attack, false);
			// Speed 0 keeps the face where it landed while Update's timer still runs, so it is
			// still removed destroyTimeCount seconds after firing.
			speed = 0;
		}
		
	}

	public void DestorySelf ()
	{
		DestroyImmediate(gameObject);
	}

	public void SetAtkFather (GameObject father)
	{
		attack.GetComponent<AttackProperty>().father = father;
	}

	public void initFire(float speed) {
		this.speed = speed;

		GameObject enemyLayer = GameObject.Find("DynamicLayerEnemy");
		gameObject.transform.parent = enemyLayer.transform;
		GlobalSystemData.SetActiveRecursively(attack, true);
		shoot = true;
		// startTime counts seconds since firing and is reset here so each fire gets the full
		// lifetime.
		startTime = 0;
	}
}
