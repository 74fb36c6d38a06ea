/*
 * Animation event handlers for an attacking character. Each public handler takes a
 * SpriteAnimationEvent and uses its intParameter as an index into one of the object or prefab
 * arrays. The enable and disable handlers switch child attack objects on or off in place. The Init
 * methods spawn copies next to this object and pass the owner held in parent on to the spawned
 * helpers and attack properties. Facing is read from the owner's EnemyController movement
 * direction, and Update advances an optional weapon trail every frame.
 */
using UnityEngine;
using EasyMotion2D;

public class AttackHelper : MonoBehaviour {

	/// <summary>
	/// The owner of the attack. InitObject, InitEffect, InitCannon and InitWaterEffect read its
	/// components, and StartAttackEffect does when it is set, so it must be assigned before those
	/// run.
	/// </summary>
	public GameObject parent;
	public GameObject[] objects;
	public GameObject[] effects;
	public GameObject[] waters;
	public GameObject[] attacks;
	public GameObject trail;

	// Use this for initialization
	void Awake () {
		
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		// Gives the trail the current time and the frame delta each frame. EnableTrail is what
		// starts it.
		if(trail != null){
			WeaponTrail wt = trail.GetComponent<WeaponTrail>();
			wt.UpdateTrail(Time.time, Time.deltaTime);
		}
		
	}
	
	public void EnableAttack(SpriteAnimationEvent par){
		GlobalSystemData.SetActiveRecursively(objects[par.intParameter], true);
		// The activated object must carry an AttackProperty, because StartAttackEffect reads its
		// attackEffect without a null check.
		StartAttackEffect(objects[par.intParameter]);
	}
	
	public void DisableAttack(SpriteAnimationEvent par){
		GlobalSystemData.SetActiveRecursively(objects[par.intParameter], false);
	}
	
	public void DisableAllAttack(SpriteAnimationEvent par){
		foreach(GameObject o in objects ){
			GlobalSystemData.SetActiveRecursively(o, false);
		}
	}
	
	public void InitObject(SpriteAnimationEvent par){
		Quaternion rot = new Quaternion();

		// A direction of exactly zero keeps the default rotation, the same as facing right.
		if(parent.GetComponent<EnemyController>().movement.direction.x < 0){//把特效也转180度
			rot = new Quaternion(0, -180, 0, 0);
		}
		
		
		GameObject obj;
		// Spawns at this object's x and y but with a z 0.1 smaller, so the copy sits at a slightly
		// different depth from its source.
		obj = (GameObject)Instantiate(attacks[par.intParameter], 
			new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - 0.1f), rot);
		
		// GetComponentsInChildren also returns components on the active spawned root itself, so
		// the root and its children both receive the owner.
		foreach(AttackHelper aHelper in obj.GetComponentsInChildren<AttackHelper>()){
			aHelper.parent = parent;
		}
		
		foreach(AttackColliderHelper aHelper in obj.GetComponentsInChildren<AttackColliderHelper>()){
			aHelper.father = parent;
		}
		
		
	}
	
	public void InitEffect(SpriteAnimationEvent par){
		Quaternion rot = new Quaternion();
		if(parent.GetComponent<EnemyController>().movement.direction.x < 0){//把特效也转180度
			rot = new Quaternion(0,-180, 0,0);
		}
		GameObject obj;
		obj = (GameObject)Instantiate(effects[par.intParameter], 
			new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - 0.1f), rot);
		
		if(obj.GetComponent<AttackHelper>() != null){
			// The loop below overwrites this when the root is active, because it includes the
			// root, so the root's parent ends up as the owner rather than this object.
			obj.GetComponent<AttackHelper>().parent = gameObject;
		}
		foreach(AttackHelper aHelper in obj.GetComponentsInChildren<AttackHelper>()){
			aHelper.parent = parent;
		}
		//设置attack属性来自于自己，防止攻击者丢失攻击属性
		foreach(AttackProperty aHelper in obj.GetComponentsInChildren<AttackProperty>()){
			aHelper.father = parent;
		}
	}
	
	public void InitCannon(SpriteAnimationEvent par){
		Quaternion rot = new Quaternion();
		if(parent.GetComponent<EnemyController>().movement.direction.x < 0){//把特效也转180度
			rot = new Quaternion(0,-180, 0,0);
		}
		GameObject obj;
		// The same spawn as InitEffect, but only attack properties are linked to the owner.
		// Spawned helpers keep their prefab values.
		obj = (GameObject)Instantiate(effects[par.intParameter], 
			new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - 0.1f), rot);
		
		foreach(AttackProperty aHelper in obj.GetComponentsInChildren<AttackProperty>()){
			aHelper.father = parent;
		}
	}
	
	
	public void InitEffect2(SpriteAnimationEvent par){
		
		GameObject obj;
		obj = (GameObject)Instantiate(effects[par.intParameter], 
			new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - 0.1f), gameObject.transform.rotation);
		if(obj.GetComponent<AttackHelper>() != null){
			obj.GetComponent<AttackHelper>().parent = gameObject;
		}
	}
	
	
	public void InitEffectBehind(SpriteAnimationEvent par){
		
		GameObject obj;
		obj = (GameObject)Instantiate(effects[par.intParameter], 
			new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z + 0.1f), gameObject.transform.rotation);
		if(obj.GetComponent<AttackHelper>() != null){
			obj.GetComponent<AttackHelper>().parent = gameObject;
		}
	}
	
	public void InitEffectShadow(SpriteAnimationEvent par){
		Quaternion rot = new Quaternion();
		// Facing comes from the owner stored on this object's ShadowHelper, not from the parent
		// field.
		if(gameObject.GetComponent<ShadowHelper>().parent.GetComponent<EnemyController>().movement.direction.x < 0){
			rot = new Quaternion(0,-180, 0,0);
		}
		GameObject obj;
		obj = (GameObject)Instantiate(effects[par.intParameter], 
			new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - 0.1f), rot);
		if(obj.GetComponent<AttackHelper>() != null){
			obj.GetComponent<AttackHelper>().parent = gameObject;
		}
	}
	
	public void InitWaterEffect(SpriteAnimationEvent par){
		Quaternion rot = new Quaternion();
		if(parent.GetComponent<EnemyController>().movement.direction.x < 0){//把特效也转180度
			rot = new Quaternion(0,-180, 0,0);
		}
		CharacterController cc = parent.GetComponent<CharacterController>();
		// Half the controller's centre height. For example, a centre y of 1.2 lifts the spawn 0.6
		// above the owner's position.
		float wheight = cc.center.y/2;
		GameObject obj;
		obj = (GameObject)Instantiate(waters[par.intParameter], 
			new Vector3(parent.transform.position.x, parent.transform.position.y + wheight, parent.transform.position.z - 0.1f), rot);
		
		if(obj.GetComponent<AttackHelper>() != null){
			obj.GetComponent<AttackHelper>().parent = gameObject;
		}
	}
	
	public void EnableTrail(SpriteAnimationEvent par){
		trail.GetComponent<WeaponTrail>().StartTrail(4f, 4f);
	}
	
	/// <summary>
	/// Plays the shared attack effect for the given object's property. It then spawns each non-null
	/// particle prefab at this object's hierarchy parent, which is not the parent field. Flipping
	/// by facing happens only when the parent field is set.
	/// </summary>
	public void StartAttackEffect(GameObject attackPreperty)
	{
		AttackProperty attack = attackPreperty.GetComponent<AttackProperty>();
		
		PlayMakerFSM camera=Camera.mainCamera.GetComponent<PlayMakerFSM>();
		
		//播放	
		EffectManager.Instance.CommonAttackEffect(attack);
		
		//播放	
		if(attack.attackEffect.PsEffect!=null)
		{
			foreach(GameObject effect in attack.attackEffect.PsEffect){
				if(effect!=null){
					Quaternion rot = new Quaternion();
					if(parent != null){
						if(parent.GetComponent<EnemyController>().movement.direction.x < 0){//把特效也转180度
							rot = new Quaternion(0,-180, 0,0);
						}
						//主角攻击的效果
						Instantiate(effect, new Vector3(transform.parent.transform.position.x, transform.parent.transform.position.y, transform.parent.transform.position.z - 0.1f), rot);
					}else{
						//主角攻击的效果
						Instantiate(effect, new Vector3(transform.parent.transform.position.x, transform.parent.transform.position.y, transform.parent.transform.position.z - 0.1f), new Quaternion());
					}
				}
			}
		}
		
	}
}
