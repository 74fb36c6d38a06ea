/*
 * Controls an attack object spawned by a creator. Init orients it by direction and angle, parents
 * it to the creator or the enemy layer, and sets the owner and direction on each attack child.
 * Update then sends the PlayMaker machine Option 1 or Option 2 from its init state depending on
 * warning, and turns the collider off in end. OnDisable resets the object for reuse.
 * GetPlayerAttack plays the effects of the attack property taken from the hitting collider.
 */
using UnityEngine;

public class FloatObject : MonoBehaviour {
	public GameObject[] attack;
	public GameObject creator;
	public GameObject attackFather;
	public bool warning;
	public bool followCreator;
	
	protected int direction;
	protected float angle;
	protected bool inited;
	protected PlayMakerFSM fsm;
	
	void Awake()
	{
		inited = false;
		SetAttack(false);
		fsm = GetComponent<PlayMakerFSM>();
	}
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
		// Clearing inited and disarming the attack children keeps a reused object idle until its
		// next Init. The collider turned off in end is switched back on.
		inited = false;
		SetAttack(false);
		gameObject.GetComponent<BoxCollider>().enabled = true;
	}
	
	public void Init(GameObject creator, GameObject attackFather, bool warning, int direction, float angle)
	{
		this.creator = creator;
		this.attackFather = attackFather;
		this.warning = warning;
		this.direction = direction;
		this.angle = angle;
		
		// A direction of 0 is treated as 1 here, and positive directions start from a flipped
		// rotation. The tilt of angle degrees is then converted to radians for RotateAround, with
		// its sign following direction.
		if (direction == 0)
			direction = 1;
		transform.localRotation = Quaternion.identity;
		if (direction > 0)
			transform.localRotation = new Quaternion(0, 180, 0, 0);
		transform.RotateAround(Vector3.back, -1*direction*angle*Mathf.PI/180);
		
		if (followCreator)
			transform.parent = creator.transform;
		else
		{
			// Objects that do not follow the creator are parented to the enemy layer and inserted
			// at its front.
			GameObject enemyLayer = GameObject.Find("DynamicLayerEnemy");
			transform.parent = enemyLayer.transform;
			enemyLayer.GetComponent<exLayer>().InsertAt(0, gameObject.GetComponent<exLayer>());
			enemyLayer.GetComponent<exLayer>().Dirty();
		}
		
		SetAttackFather(attackFather);
		SetAttackDirection(direction);
		inited = true;
	}
	
	public void SetAttackDirection(int direction)
	{
		foreach (GameObject att in attack)
			att.GetComponent<AttackProperty>().dir = direction;
	}
	
	void Update()
	{
		// Nothing runs before Init, since the FSM choice relies on the warning value set there.
		if (!inited)
			return;
		
		if (fsm.ActiveStateName.Equals("init"))
		{
			if (warning)
				fsm.SendEvent("Option 1");
			else
				fsm.SendEvent("Option 2");
		}
		else if (fsm.ActiveStateName.Equals("end"))
		{
			gameObject.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	public void SetAttack(bool value)
	{
		foreach (GameObject att in attack)
			GlobalSystemData.SetActiveRecursively(att, value);
	}
	
	void OnTriggerEnter(Collider other)
	{
	}
	
	public void GetPlayerAttack(Collider other)
	{
		attackEffect(other.GetComponent<AttackProperty>());
	}
	
	public void SetAttackFather(GameObject father)
	{
		foreach (GameObject att in attack)
			att.GetComponent<AttackProperty>().father = father;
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
			// The seed mixes the frame count with the x position, so effect placement and rotation
			// differ between frames and positions.
			UnityEngine.Random.seed = Time.frameCount + (int)transform.position.x;
			Instantiate(effect.attackedEffict, effect.RandCircle(transform.position), effect.RandRotion(transform.rotation));
		}
	}
}
