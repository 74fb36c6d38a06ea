/*
 * Moves a cannon shot along its own rotated axis after an optional delay, stops it on ground
 * contact, and 0.23 seconds later returns it to the resource pool or destroys it. Init sets the
 * delay, start position, facing and tilt; OnDisable restores speeds and flags for pooled reuse.
 */
using UnityEngine;

public class DragonCannonBomb : MonoBehaviour {
	
	[System.NonSerialized]
	public GameObject father;
	
	[System.NonSerialized]
	public int direction = -1;
	
	[System.NonSerialized]
	public float vSpeed;
	[System.NonSerialized]
	public float rotation;
	[System.NonSerialized]
	public float angle = -30;
	
	/// <summary>
	/// Speeds are captured in Awake and restored in OnDisable, so a reused shot does not keep the
	/// zeros set on impact.
	/// </summary>
	private float saveHSpeed;
	private float saveVSpeed;
	
	[System.NonSerialized]
	public float hSpeed = 20;
	
	private Vector3 startPos;
	
	private bool isHit;
	
	public GameObject attack;
	
	private bool startShot = false;
	private bool startHidden = false;
	
	public GameObject destroyEffect;
	/// <summary>
	/// Shared by the launch delay and the post-impact countdown; both paths reset it to 0.
	/// </summary>
	private float timer;
	
	public float delay;
	public bool delayfinished;

	
	void Awake()
	{
		saveHSpeed = hSpeed;
		saveVSpeed = vSpeed;
		startPos = transform.localPosition; 
	}
	
	
	void Start () 
	{
	}
	/// <summary>
	/// Sets the father on the attack object's AttackProperty, not this component's father field.
	/// </summary>
	public void SetAttackFather(GameObject father)
	{
		attack.GetComponent<AttackProperty>().father = father;
	}
	void OnEnable()
	{
		GlobalSystemData.SetActiveRecursively(attack, true);
		delayfinished = true;
	}
	
	void OnDisable()
	{
		hSpeed = saveHSpeed;
		vSpeed = saveVSpeed;
		
		isHit = false;
		startShot = false;
		startHidden = false;
		delayfinished = true;
		gameObject.GetComponent<BoxCollider>().enabled = true;
	}
	
	public void Init(int direction, float angle, float delay)
	{
		this.delay = delay;
		// Delays under 0.001 count as none, so Init sets startShot directly on that path.
		if(delay < 0.001f)
		{
			delayfinished = true;
			startShot = true;
		}
		else
		{
			delayfinished = false;
			timer = 0f;
		}
		
		transform.localPosition = startPos;
		transform.localRotation = Quaternion.identity;
		if(direction > 0)
		{
			transform.localRotation = new Quaternion(0 , 180 , 0 , 0);
		}
		
		// The direction parameter shadows the field, so the field is not updated, and a zero
		// direction still tilts as if it were 1. For example, direction -1 with angle 30 rotates
		// by 30·π/180 ≈ 0.524.
		if(direction == 0)
		{
			direction = 1;
		}
		transform.RotateAround(Vector3.back, -1 * direction * angle * Mathf.PI / 180);
		
		GameObject controller = GameObject.Find("DynamicLayer");
		controller.GetComponent<exLayer>().InsertAt(0,gameObject.GetComponent<exLayer>());
		controller.GetComponent<exLayer>().Dirty();

	}
	// Update is called once per frame
	void Update () 
	{
		if(!delayfinished)
		{
			timer += Time.deltaTime;
			if(timer > delay)
			{
				delayfinished = true;
				startShot = true;
			}
		}
		if(startShot)
		{
			if(startHidden)
			{
				timer += Time.deltaTime;
				if(timer > 0.23f)
				{
					if(ResourceManager.Instance.CheckPool(name))
					{
						ResourceManager.Instance.ReturnResource(gameObject, name, false);
					}
					else
					{
						Destroy(gameObject);
					}
					
				}
			}
		
			Vector4 pos = new Vector4(transform.position.x,transform.position.y,transform.position.z, 1.0f);
		
			// The step is taken in local space, hSpeed·dt back along local x and vSpeed·dt down
			// local y, then mapped back to world. With hSpeed 20 at 0.02 s, the shot moves 0.4
			// local units per frame.
			pos = transform.worldToLocalMatrix * pos;
		
			pos.x -= Time.deltaTime * hSpeed;
		
			pos.y -= Time.deltaTime * vSpeed;
		
			pos = transform.localToWorldMatrix * pos;
		
			transform.position = new Vector3(pos.x,pos.y,pos.z);
		
		}
		
	}
	
	void OnTriggerEnter(Collider other)
	{

		if(other.tag == "ground")
		{
			// Disabling the collider keeps later ground contacts from restarting the countdown;
			// the effect spawns 0.1 further along z.
			gameObject.GetComponent<BoxCollider>().enabled = false;
			vSpeed = 0;
			hSpeed = 0;
			rotation = 0;
			timer =0f;
			startHidden = true;
			Instantiate(destroyEffect , new Vector3(transform.position.x , transform.position.y, transform.position.z + 0.1f), new Quaternion());
		}
	}
}
