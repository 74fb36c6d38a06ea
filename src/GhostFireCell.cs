/*
 * Runs a single ghost-fire projectile. It idles with its attack child disabled until initFire
 * tilts it, reparents it under DynamicLayerEnemy and enables the attack. Update then slides it
 * along its local negative x. A player attack that hits it plays effects and pools or destroys it.
 * Touching ground or walls halts it and leaves half a second before the 5-second timeout destroys
 * it.
 */
using UnityEngine;

public class GhostFireCell : MonoBehaviour {

	[System.NonSerialized]
	public float angle;
	[System.NonSerialized]
	public float speed;
	
	private float startTime;
	[System.NonSerialized]
	public bool shoot;
	public GameObject attack;

	public GameObject destroyEffect;
	public GameObject groundDestroyEffect;
	private float destroyTimeCount = 5f;

	void Awake() {
		shoot = false;
		GlobalSystemData.SetActiveRecursively(attack, false);
	}

	// Use this for initialization
	void Start () {
		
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
			v = transform.worldToLocalMatrix * v;
			v.x = v.x - Time.deltaTime * speed;
			v = transform.localToWorldMatrix * v;
			transform.position = new Vector3(v.x, v.y, v.z);
		}
	}
	
	void OnTriggerEnter(Collider other) {
		// A fire not yet launched by initFire ignores every trigger.
		if (!shoot)
			return;
		if (other.tag == "playerattack") {
			gameObject.GetComponent<BoxCollider>().enabled = false;
			attackEffect(other.GetComponent<AttackProperty>());
			Object.Instantiate(destroyEffect, new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.1f), new Quaternion(0, 0, 0, 0));
			GlobalSystemData.SetActiveRecursively(attack, false);
			// A pooled fire goes back to ResourceManager under its name instead of being
			// destroyed.
			if (ResourceManager.Instance.CheckPool(gameObject.name))
				ResourceManager.Instance.ReturnResource(gameObject, gameObject.name, false);
			else
				Destroy(gameObject);
		}
		if (other.tag == "ground" || other.tag == "floor2" || other.tag == "wall1" || other.tag == "wall2") {
			gameObject.GetComponent<BoxCollider>().enabled = false;
			GlobalSystemData.SetActiveRecursively(attack, false);
			Object.Instantiate(groundDestroyEffect, new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.1f), new Quaternion(0, 0, 0, 0));
			speed = 0;
			// Setting the timer to 4.5 of 5 seconds lets the ground effect show for half a second
			// before Update destroys the fire.
			startTime = destroyTimeCount - 0.5f;
		}
	}

	public void attackEffect(AttackProperty attpropety) {	
		EffectManager.Instance.CommonAttackEffect(attpropety);
		if (attpropety.defenseEffect.PsEffect != null) {
			foreach (GameObject psEffect in attpropety.defenseEffect.PsEffect) {
				Object.Instantiate(psEffect, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f), new Quaternion(0,0,0,0));
			}
		}
		foreach (AttackedEffict ae in attpropety.defenseEffect.attackedEffect) {
			// Seeding from the frame count plus the truncated x makes each effect's random
			// placement depend on when and where the fire was hit.
			UnityEngine.Random.seed = Time.frameCount + (int)transform.position.x;
			Object.Instantiate(ae.attackedEffict, ae.RandCircle(transform.position), ae.RandRotion(transform.rotation));
		}
	}
	
	public void DestorySelf() {
		DestroyImmediate(gameObject);
	}
	
	public void SetAtkFather(GameObject father) {
		attack.GetComponent<AttackProperty>().father = father;
	}
	
	public void initFire(float angle, float speed, float direction) {
		this.angle = angle;
		this.speed = speed;
		// Only a direction of exactly -1 mirrors the tilt; any other value, including 0, uses the
		// positive angle. The angle is converted from degrees to radians for the rotation about
		// the back axis.
		if (direction == -1) {
			transform.RotateAround(Vector3.back, -angle * Mathf.PI / 180);	
		} else {
			transform.RotateAround(Vector3.back, angle * Mathf.PI / 180);
		}
		GameObject dynamicLayer = GameObject.Find("DynamicLayerEnemy");
		gameObject.transform.parent = dynamicLayer.transform;
		GlobalSystemData.SetActiveRecursively(attack, true);
		shoot = true;
		startTime = 0;
	}
}
