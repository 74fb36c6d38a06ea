/*
 * A pooled bomb arrow. ArrowInit resets its pose, faces and tilts it, puts it first in the
 * DynamicLayer and arms it. Update then moves it along its own rotated axes until the fuse runs
 * out. Hitting a ground or wall tag also makes it explode. Explode spawns the effect, then returns
 * the arrow to the pool or destroys it. OnDisable restores the speeds so a pooled copy starts
 * fresh.
 */
using UnityEngine;

public class YinlingBombArrow : MonoBehaviour
{
	public float hSpeed  = 20;
	public GameObject father;

	public GameObject bombEffect;
	
	public float bombTime = 0;
	
	private float timer = 0;
	
	[System.NonSerialized]
	public float angle;
	[System.NonSerialized]
	public float vSpeed;
	[System.NonSerialized]
	public float rotation;
	
	//for poolobject reuse
	private float saveHSpeed;
	private float saveVSpeed;
	
	private Vector3 startPos;
	
	private bool startShot = false;
	
	
	void Awake()
	{
		// Speeds are saved at Awake because a collision zeroes them; OnDisable copies them back
		// before reuse.
		saveHSpeed = hSpeed;
		saveVSpeed = vSpeed;
		
		startPos = this.transform.localPosition;
	}
	
	void Start ()
	{
	}
	
	void OnDisable()
	{
		hSpeed = saveHSpeed;
		vSpeed = saveVSpeed;
		
		startShot = false;
		GetComponent<BoxCollider>().enabled = true;
	}
	
	public void ArrowInit(int direction, float angle)
	{
		this.transform.localPosition = startPos;
		this.transform.localRotation = Quaternion.identity;
		
		if (direction > 0)
		{
			// A positive direction flips the arrow around; any other value keeps the identity
			// rotation set just above.
			this.transform.localRotation = new Quaternion(0, 180, 0, 0);
		}
		
		//防止为0
		if(direction == 0)
		{
			// Zero becomes 1 so that the tilt and AttackProperty.dir below always carry a sign.
			direction = 1;
		}
		
		// The tilt sign follows direction, so the same angle aims up or down the same way on
		// either side.
		this.transform.RotateAround(Vector3.back, -direction * angle * Mathf.Deg2Rad);
		
		
		GameObject dynamicLayer = GameObject.Find("DynamicLayer");
		dynamicLayer.GetComponent<exLayer>().InsertAt(0, this.gameObject.GetComponent<exLayer>());
		dynamicLayer.GetComponent<exLayer>().Dirty();
		
		
		startShot = true;
		timer = 0;


		gameObject.GetComponentInChildren<AttackProperty>().father = father;
		gameObject.GetComponentInChildren<AttackProperty>().dir = direction;

	}

	void Update ()
	{
		if (startShot)
		{
			timer += Time.deltaTime;

			// With bombTime 0, the arrow explodes on its first Update.
			if (timer > bombTime)
			{
				Explode();
				return;
			}


			Vector4 lPos =  new Vector4(this.transform.position.x, this.transform.position.y, this.transform.position.z, 1.0f);

			// Converting to local space, subtracting and converting back moves the arrow along its
			// own -x/-y axes as set by the rotation. With hSpeed 20 and a 0.02 s frame, that is
			// 0.4 local units.
			lPos = this.transform.worldToLocalMatrix * lPos;
			
			lPos.x = lPos.x - Time.deltaTime * hSpeed;
			lPos.y = lPos.y - Time.deltaTime * vSpeed;
			
			lPos = this.transform.localToWorldMatrix * lPos;
			this.transform.position = new Vector3(lPos.x, lPos.y, lPos.z);

		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "ground" || other.tag == "floor2" || other.tag == "wall1" || other.tag == "wall2")
		{
			gameObject.GetComponent<BoxCollider>().enabled = false;
			this.vSpeed = 0;
			this.hSpeed = 0;
			this.rotation = 0;

			Explode();
		}

	}

	void Explode()
	{
		GameObject go = (GameObject)Instantiate(bombEffect,
		                                        new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f), new Quaternion());

		go.GetComponentInChildren<AttackProperty>().father = father;

		// The pool is looked up by object name; without a pool, the arrow is destroyed.
		if (ResourceManager.Instance.CheckPool(gameObject.name))
		{
			ResourceManager.Instance.ReturnResource(gameObject, gameObject.name, false);			
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
