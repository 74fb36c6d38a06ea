/*
 * Moves a projectile through set-up, launch and flight. Init orients it, optionally plays an init
 * effect, parents it to the creator or the enemy layer and sets up its attack child. Shot then
 * releases it, arms the attack and calls the SendFsmEvents hook; Update only triggers Shot itself
 * when shotDelay is nonzero. Once shot, Update moves it each frame in its own local space. After
 * RotatedToGround it instead moves in world space toward the player's side while spinning.
 * OnDisable restores speeds and flags so a pooled object can be set up again.
 */
using UnityEngine;

// WARNING: this script must be attached to a collider!!

public class FlyObject : MonoBehaviour {
	public GameObject initEffect;
	public GameObject attack;
	public GameObject creator;
	public GameObject attackFather;
	public bool horizentalMove;
	public float  flySpeed;
	public bool followCreatorAtStart;
	public bool attackAtStart;
	public float shotDelay;
	public float disappearDelay;
	
	[System.NonSerialized]
	public int direction;
	[System.NonSerialized]
	public float angle;
	[System.NonSerialized]
	public float speed;
	[System.NonSerialized]
	public float anotherSpeed;
	[System.NonSerialized]
	public float rotation;
	
	protected bool inited;
	protected bool shot;
	protected float timer;
	
	protected bool disappear;
	
	protected bool rotateToGround;
	
	void Awake()
	{
		inited = false;
		shot = false;
		disappear = false;
		rotateToGround = false;
		// speed keeps the configured flySpeed, because StopMoving and RotatedToGround overwrite
		// flySpeed; OnDisable copies it back.
		speed = flySpeed;
		anotherSpeed = 0f;
		if (attack)
			GlobalSystemData.SetActiveRecursively(attack, false);
	}
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
		// Copying speed back into flySpeed undoes StopMoving or RotatedToGround, so each reuse
		// starts at the original speed.
		flySpeed = speed;
		anotherSpeed = 0f;
		inited = false;
		shot = false;
		disappear = false;
		rotateToGround = false;
		GetComponent<BoxCollider>().enabled = true;
		if (attack)
			GlobalSystemData.SetActiveRecursively(attack, false);
	}
	
	public void Init(GameObject creator, GameObject attackFather, int dir, float angle)
	{
		this.creator = creator;
		this.attackFather = attackFather;
		this.direction = dir;
		this.angle = angle;
		
		if (direction == 0)
			direction = 1;
		transform.localRotation = Quaternion.identity;
		if (direction > 0)
			transform.localRotation = new Quaternion(0, 180, 0, 0);
		transform.RotateAround(Vector3.back, -1*direction*angle*Mathf.PI/180);

		// The init effect is placed slightly in front on z and given the same flip and tilt as the
		// object.
		if (initEffect)
		{
			GameObject effect = (GameObject)Instantiate(initEffect, 
												new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f), 
												new Quaternion());
			effect.transform.localRotation = Quaternion.identity;
			if (direction > 0)
				effect.transform.localRotation = new Quaternion(0, 180, 0, 0);
			effect.transform.RotateAround(Vector3.back, -1*direction*angle*Mathf.PI/180);
		}

		if (followCreatorAtStart)
			transform.parent = creator.transform;
		else
		{
			GameObject enemyLayer = GameObject.Find("DynamicLayerEnemy");
			transform.parent = enemyLayer.transform;
			enemyLayer.GetComponent<exLayer>().InsertAt(0, gameObject.GetComponent<exLayer>());
			enemyLayer.GetComponent<exLayer>().Dirty();
		}
		
		if (attack)
		{
			SetAttackFather(attackFather);
			attack.GetComponent<AttackProperty>().dir = direction;
			if (attackAtStart)
				GlobalSystemData.SetActiveRecursively(attack, true);
		}
		
		// Only a nonzero shotDelay resets timer; with 0 the countdown in Update never runs.
		if (shotDelay != 0)
			timer = 0;
		
		inited = true;
	}
	
	public void Shot()
	{
		// An object that followed its creator is moved into the enemy layer at launch so it flies
		// free of the creator.
		if (followCreatorAtStart)
		{
			GameObject enemyLayer = GameObject.Find("DynamicLayerEnemy");
			transform.parent = enemyLayer.transform;
			enemyLayer.GetComponent<exLayer>().InsertAt(0, gameObject.GetComponent<exLayer>());
			enemyLayer.GetComponent<exLayer>().Dirty();
		}
		
		if (direction == 0)
			direction = 1;
		// Orientation is reapplied after reparenting, since localRotation is relative to the new
		// parent.
		transform.localRotation = Quaternion.identity;
		if (direction > 0)
			transform.localRotation = new Quaternion(0, 180, 0, 0);
		transform.RotateAround(Vector3.back, -1*direction*angle*Mathf.PI/180);
		
		if (attack)
			GlobalSystemData.SetActiveRecursively(attack, true);
		shot = true;		
		SendFsmEvents();
		
	}
	
	protected void Update()
	{
		if (!inited)
			return;
		
		if (shotDelay != 0 && !shot)
		{
			timer += Time.deltaTime;
			if (timer > shotDelay)
				Shot();
		}
		
		if (shot)
		{
			if (disappear)
			{
				// disappear shares timer with the shot delay, and Shot does not reset it. So with
				// shotDelay 1 and disappearDelay 3, OnDisappear starts about 2 seconds after
				// disappear turns on.
				timer += Time.deltaTime;
				if (timer > disappearDelay)
				{
					OnDisappear();
				}
			}
			if (!rotateToGround)
			{
				Vector4 position = new Vector4(transform.position.x, transform.position.y, transform.position.z, 1f);
				position = transform.worldToLocalMatrix*position;
				// horizentalMove picks the local axis that takes flySpeed: x when set, y
				// otherwise. anotherSpeed applies on the other axis, and both move toward the
				// negative side.
				if (horizentalMove)
				{
					position.x -= Time.deltaTime*flySpeed;
					position.y -= Time.deltaTime*anotherSpeed;
				}
				else
				{
					position.x -= Time.deltaTime*anotherSpeed;
					position.y -= Time.deltaTime*flySpeed;
				}
				position = transform.localToWorldMatrix*position;
				transform.position = new Vector3(position.x, position.y, position.z);
				
			}
			else
			{
				// In ground mode the motion is in world space. dir is the sign of the player's x
				// offset, so x moves toward the player while the object turns rotation degrees per
				// frame.
				float dir = (DataManager.Instance.player.playerObject.transform.position - transform.position).x;
				dir = dir/Mathf.Abs(dir);
				Vector3 position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
				if (horizentalMove)
				{
					position.x += Time.deltaTime*flySpeed*dir;
					position.y -= Time.deltaTime*anotherSpeed;
				}
				else
				{
					position.x += Time.deltaTime*anotherSpeed*dir;
					position.y -= Time.deltaTime*flySpeed;
				}
				transform.position = new Vector3(position.x, position.y, position.z);
				transform.RotateAroundLocal(Vector3.back, rotation*Mathf.PI/180);
			}
		}
	}
	
	protected virtual void SendFsmEvents()
	{
	}
	
	protected virtual void OnDisappear()
	{
		// Objects with a pool return to ResourceManager under their name, others are destroyed;
		// subclasses may override this.
		if (ResourceManager.Instance.CheckPool(gameObject.name) == true) {
			ResourceManager.Instance.ReturnResource(gameObject, gameObject.name);
		}
		else {
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
	}
	
	
	
	public void GetPlayerAttack(Collider other)
	{
		// The attack child is switched off first, then the hitting attack's effects are played at
		// this object.
		if (attack)
			GlobalSystemData.SetActiveRecursively(attack, false);
		
		attackEffect(other.GetComponent<AttackProperty>());
	}
	
	public void StopMoving()
	{
		// Zeroing all speeds and rotation freezes the object in place while Update keeps running.
		flySpeed = 0;
		anotherSpeed = 0;
		rotation = 0;
	}
	
	public void RotatedToGround()
	{
		// Negating flySpeed reverses the drift. For vertical movement with flySpeed 6, y then
		// rises 6 units per second while x moves 10 per second toward the player.
		rotateToGround = true;
		flySpeed = -flySpeed;
		anotherSpeed = 10f;
		rotation = 20f;
	}
	
	public void SetAttackFather(GameObject father)
	{
		if (attack)
			attack.GetComponent<AttackProperty>().father = father;
	}
	
	public void attackEffect(AttackProperty attpropety)
	{
		EffectManager.Instance.CommonAttackEffect(attpropety);
		if (attpropety.defenseEffect.PsEffect != null)
		{
			foreach (GameObject effect in attpropety.defenseEffect.PsEffect){
				Instantiate(effect, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f), new Quaternion());
			}
		}
		
		foreach (AttackedEffict effect in attpropety.defenseEffect.attackedEffect)
		{
			UnityEngine.Random.seed = Time.frameCount + (int)transform.position.x;
			Instantiate(effect.attackedEffict, effect.RandCircle(transform.position), effect.RandRotion(transform.rotation));
		}
	}
}
