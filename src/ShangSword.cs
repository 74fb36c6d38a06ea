/*
 * Drives one summoned sword around the player's Shang, placing and moving it according to a mode
 * (SwordType) and a weight (HeavyLight). Awake reads the sword's skill level, spawns a
 * level-specific child visual, tags the attack hitboxes and hides them. OnEnable writes mode and
 * weight into the PlayMaker FSM and places the sword for its mode, and the first Update after each
 * enabling turns the hitboxes back on. The public movement methods are not called from this class:
 * they advance heading, velocity and position, which persist between calls until OnDisable resets
 * them. Heading and transform rotation are always turned by the same z rotation, so heading keeps
 * matching the sword's facing.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using EasyMotion2D.Ex2D;

public class ShangSword : MonoBehaviour {

	/// <summary>
	/// Each value is cast to int and written to the FSM variable "swordActionType", so the order of
	/// members is part of the FSM contract.
	/// </summary>
	public enum SwordType // Flyto target means flying to specific target, Normal means flying normally, always following the shang.
	{
		Normal,
		FlyToTarget,
		FlyToDirection,
		Defense,
		SwordAttack,
		SwordStorm,
		SwordRandom,
	}

	/// <summary>
	/// Cast to int into the FSM variable "heavyOrLight"; it also selects skill 29 or 30 for the
	/// level and which animation names are used.
	/// </summary>
	public enum HeavyLight
	{
		LightSword,
		HeavySword,
	}



	public HeavyLight swordType;

	[System.NonSerialized]
	public int swordLevel;
	
	[System.NonSerialized]
	public Vector3 parentPos = Vector3.zero;  //parent's position

	[System.NonSerialized]
	public Vector3 localPos = Vector3.zero;   //sword's localposition

	[System.NonSerialized]
	public Vector3 parentHeading = Vector3.right; //parent's heading

	[System.NonSerialized]
	private float localPosZ;   //store the start z value

	public SwordType type;  //the sword action's type
	public GameObject[] otherSwords;
	public Vector3 defenseLocalPos = Vector3.zero; 
	
	[System.NonSerialized]
	public string defenseAnimName = "1"; 
	
	[System.NonSerialized]
	public float angle; 
	[System.NonSerialized]
	public float space = 1f;
	
	public float maxSpeed = 5.0f; 
	public float rushMaxSpeed = 20f;
	[System.NonSerialized]
	public Vector3 velocity = Vector3.zero; 
	[System.NonSerialized]
	public Vector3 heading = Vector3.right; 
	
	public float angulorSpeed = 5f; 
	[System.NonSerialized]
	public float newfollowWeight;
	public float acceleration = 50f;  
	
	[System.NonSerialized]
	public float optimazationFactor = 0.5f;  
	
	[System.NonSerialized]
	public Vector3 optimazationVector = Vector3.zero;  
	
	[System.NonSerialized]
	public SteeringBehaviour steeringBehaviour;

	[System.NonSerialized]
	public float distanceToCenter;

	public float wanderWeight = 0.2f; 
	public float flockWeight = 0.5f; 
	public float followWeight = 4.5f; 

	
	[System.NonSerialized]
	public Vector3 attackTarget= Vector3.zero;  //attack target 

	public float attackOffset = 2f;

	public GameObject jianQiLianZhanLv1;
	public GameObject jianQiLianZhanLv2;
	public GameObject jianQiLianZhanLv3;

	public GameObject feiXingLv1;
	public GameObject feiXingLv2;
	public GameObject feiXingLv3;

	public GameObject swordLv1;
	public GameObject swordLv2;
	public GameObject swordLv3;

	public GameObject dragonLv1;
	public GameObject dragonLv2;
	public GameObject dragonLv3;

	public GameObject jianBao;

	/// <summary>
	/// Hitbox objects; null entries are skipped by every loop over this array, and non-null ones
	/// must carry an AttackProperty.
	/// </summary>
	public GameObject[] attackList = new GameObject[2];


	void Awake()
	{
		// SteeringBehaviour must be on the same object; every movement method and Reset use it.
		steeringBehaviour = GetComponent<SteeringBehaviour>();
		InitAttack ();

	}

	void DisableAllAttack()
	{
		foreach(GameObject attack in attackList)
		{
			if(attack != null)
				GlobalSystemData.SetActive(attack ,false);
		}
	}
	


	void SetAttack(bool val)
	{
		foreach(GameObject attack in attackList)
		{
			if(attack != null)
				attack.GetComponent<AttackProperty>().inited = val;
		}
	}

	/// <summary>
	/// Cleared in OnEnable so that the next Update hides the hitboxes and marks them inited,
	/// exactly once per enabling.
	/// </summary>
	bool attackInited = false;

	public void InitAttack()
	{


		// If the skill level is not 1, 2 or 3, no level visual is spawned.
		if(swordType == HeavyLight.LightSword)
			swordLevel = SkillManager.Instance.GetSkillInfo(29).skillLevel;
		else if(swordType == HeavyLight.HeavySword)
			swordLevel = SkillManager.Instance.GetSkillInfo(30).skillLevel;

		if( swordLevel ==1 && swordLv1 != null)
		{
			GameObject temp = Instantiate(swordLv1,transform.position,transform.rotation) as GameObject;
			temp.transform.parent = transform;
		}
		else if(swordLevel == 2 && swordLv2 != null)
		{
			GameObject temp = Instantiate(swordLv2,transform.position,transform.rotation) as GameObject;
			temp.transform.parent = transform;
		}
		else if(swordLevel == 3 && swordLv3 != null)
		{
			GameObject temp = Instantiate(swordLv3,transform.position,transform.rotation) as GameObject;
			temp.transform.parent = transform;
		}

		// The tag depends on the game mode, so other components can tell these hitboxes apart in
		// Fight mode.
		if(GameMain.Instance.gameMode == GameMode.Fight)
		{
			foreach(GameObject attack in attackList)
			{
				if(attack != null)
					attack.tag = "playerattack2";
					
			}
		}
		else
		{
			foreach(GameObject attack in attackList)
			{
				if(attack != null)
					attack.tag = "playerattack";
					
			}
		}
		// Hitboxes stay inactive until something else activates them.
		DisableAllAttack();
	}
	
	void OnEnable()
	{	
		GetComponent<PlayMakerFSM>().FsmVariables.GetFsmInt("swordActionType").Value = (int)type;
		GetComponent<PlayMakerFSM>().FsmVariables.GetFsmInt("heavyOrLight").Value   = (int)swordType;

		// Normal, FlyToTarget and SwordStorm get no placement here; storm swords are placed by
		// SetSwordStormPosition with their index.
		if(type == SwordType.Defense)
			SetDefensePosition();
		else if(type == SwordType.SwordAttack)
			SetAttackPosition();
		else if(type == SwordType.FlyToDirection)
			SetFlyDirection();
		else if(type == SwordType.SwordRandom)
			SetRandomAttackPosition();

		SetAttack(false);
		attackInited = false;

	}

	public void EnableFSM()
	{
		GetComponent<PlayMakerFSM>().enabled = true;
	}

	void Start () {

		SetAnimation();	

		// Captures the authored local offset as a flat 2D offset from the Shang, keeping its z
		// apart for SetPositionZ().
		if(type == SwordType.Normal)
		{
			localPos = transform.localPosition;
			localPosZ = transform.localPosition.z;
			localPos.z = 0 ;
		}
		foreach(GameObject attack in attackList)
		{
			if(attack != null)
				GlobalSystemData.SetAttackFather(attack.GetComponent<AttackProperty>() , CurPlayer.Shang);
		}
		
		parentPos =  DataManager.Instance.player.GetShang().transform.position;
		parentPos.z = 0 ;


	}

	void Update () {

		if(!attackInited)
		{
			DisableAllAttack();
			SetAttack(true);
			attackInited = true;
		}

		// Defense swords are re-snapped every frame so they track the Shang.
		if(type == SwordType.Defense)
			SetDefensePosition();
	
	}

	void OnDisable()
	{
	
		// Resetting heading to right together with identity rotation restores the invariant that
		// heading equals the facing.
		velocity = Vector3.zero;
		parentHeading = Vector3.right;
		newfollowWeight = 0;
		heading = Vector3.right;
		transform.rotation = Quaternion.identity;
	}

	void SetAnimation()
	{
		if(swordType == HeavyLight.LightSword)
		{
			GetComponent<PlayMakerFSM>().FsmVariables.GetFsmString("start").Value    = "EMAnim_huanjian_xiao_start";
			GetComponent<PlayMakerFSM>().FsmVariables.GetFsmString("end").Value      = "EMAnim_huanjian_xiao_end";
			GetComponent<PlayMakerFSM>().FsmVariables.GetFsmString("standBy").Value  = "EMAnim_huanjian_xiao_standby";
		}
		else if(swordType == HeavyLight.HeavySword)
		{
			GetComponent<PlayMakerFSM>().FsmVariables.GetFsmString("start").Value    = "EMAnim_huanjian_da_start";
			GetComponent<PlayMakerFSM>().FsmVariables.GetFsmString("end").Value      = "EMAnim_huanjian_da_end";
			GetComponent<PlayMakerFSM>().FsmVariables.GetFsmString("standBy").Value  = "EMAnim_huanjian_da_standby";
		}
		// The defense animation name uses the same prefix for both weights; only the suffix
		// varies.
		GetComponent<PlayMakerFSM>().FsmVariables.GetFsmString("defense").Value  = "EMAnim_huanjian_xiao_fangyu"+defenseAnimName;

	}

	//use in flat following state
	public void SetStartPosition()
	{
		Reset();

		//store the shang information
		parentPos =  DataManager.Instance.player.GetShang().transform.position;
		parentPos.z = 0 ;
		transform.position = new Vector3(localPos.x + parentPos.x ,localPos.y + parentPos.y,transform.position.z);

		parentHeading = DataManager.Instance.player.GetShang().GetComponent<PlatformerController>().movement.direction;
  
		// Turns heading toward the Shang's movement direction. The Euler magnitude stands in for
		// the z angle and is wrapped to at most 180: heading right and target down gives
		// (0,0,270), magnitude 270, so the turn is -90.
		Quaternion rot = Quaternion.FromToRotation(heading.normalized,parentHeading);
		
		float rotZ = rot.eulerAngles.magnitude;
		
		//handle direction
		if(rotZ>180f)
			rotZ -= 360f;
		
		rot = Quaternion.Euler(new Vector3(0.0f,0.0f,rotZ));
		
		heading  =  rot * heading;
		
		transform.rotation *= rot; 

		SetPositionZ();

	}

	public void SetDefensePosition()
	{
		Reset();
		//store the shang information
		parentPos =  DataManager.Instance.player.GetShang().transform.position;
		parentPos.z = 0 ;
		// Places the sword at defenseLocalPos from the Shang, points it down, and sets its z one
		// unit below the Shang's.
		transform.position = new Vector3(defenseLocalPos.x + parentPos.x ,parentPos.y + defenseLocalPos.y, transform.position.z);

		heading = Vector3.down;

		transform.rotation = Quaternion.Euler(new Vector3(0.0f,0.0f,-90));

		SetPositionZ(-1f);

	}

	public void SetFlyDirection()
	{
		Reset();
		// Only picks the level effect and hands the current pose to the FSM as
		// "bladePos"/"bladeRot"; the sword does not move.
		if (swordLevel == 1)
			GetComponent<PlayMakerFSM>().FsmVariables.GetFsmGameObject("bladeLight").Value = feiXingLv1;
		else if(swordLevel == 2)
			GetComponent<PlayMakerFSM>().FsmVariables.GetFsmGameObject("bladeLight").Value = feiXingLv2;
		else if(swordLevel == 3)
			GetComponent<PlayMakerFSM>().FsmVariables.GetFsmGameObject("bladeLight").Value = feiXingLv3;
		
		GetComponent<PlayMakerFSM>().FsmVariables.GetFsmVector3("bladePos").Value = transform.position;
		GetComponent<PlayMakerFSM>().FsmVariables.GetFsmVector3("bladeRot").Value = transform.rotation.eulerAngles;
	}

	public void SetAttackPosition()
	{
		Reset();


		// A zero target is only logged, and placement continues with it.
		if(attackTarget == Vector3.zero)
			Debug.Log("Target position is (0,0,0), are you sure about this?");

		//store the shang information
		parentPos = attackTarget;
	
		parentPos.z = 0 ;
		// Offset from the target by localPos scaled by attackOffset: localPos (1,0.5),
		// attackOffset 2, target (10,0) gives (12,1); the sword then turns to face the target.
		transform.position = new Vector3(localPos.x * attackOffset + parentPos.x , parentPos.y + localPos.y*attackOffset ,transform.position.z);
		
		Vector3 temp = Vector3.Normalize(parentPos - transform.position);
		
		temp.z = 0;
		
		Quaternion rot = Quaternion.FromToRotation(heading.normalized,temp);
		
		float rotZ = rot.eulerAngles.magnitude;
		
		//handle direction
		if(rotZ>180f)
			rotZ -= 360f;
		
		rot = Quaternion.Euler(new Vector3(0.0f,0.0f,rotZ));
		
		heading  =  rot * heading;
		
		transform.rotation *= rot; 
		if (swordLevel == 1)
			GetComponent<PlayMakerFSM>().FsmVariables.GetFsmGameObject("bladeLight").Value = jianQiLianZhanLv1;
		else if(swordLevel == 2)
			GetComponent<PlayMakerFSM>().FsmVariables.GetFsmGameObject("bladeLight").Value = jianQiLianZhanLv2;
		else if(swordLevel == 3)
			GetComponent<PlayMakerFSM>().FsmVariables.GetFsmGameObject("bladeLight").Value = jianQiLianZhanLv3;
		
		GetComponent<PlayMakerFSM>().FsmVariables.GetFsmVector3("bladePos").Value = transform.position;
		GetComponent<PlayMakerFSM>().FsmVariables.GetFsmVector3("bladeRot").Value = transform.rotation.eulerAngles;

		SetPositionZ();
	}

	public void SetRandomAttackPosition()
	{
		Reset();
		
		parentPos = DataManager.Instance.player.GetShang().transform.position;
		parentPos.z = 0 ;

		// The effect level comes from skill 38, not from swordLevel; the sword's x and y are left
		// unchanged.
		if (SkillManager.Instance.skillData.GetLevel(38) == 1)
			GetComponent<PlayMakerFSM>().FsmVariables.GetFsmGameObject("bladeLight").Value = dragonLv1;
		else if(SkillManager.Instance.skillData.GetLevel(38) == 2)
			GetComponent<PlayMakerFSM>().FsmVariables.GetFsmGameObject("bladeLight").Value = dragonLv2;
		else if(SkillManager.Instance.skillData.GetLevel(38) == 3)
			GetComponent<PlayMakerFSM>().FsmVariables.GetFsmGameObject("bladeLight").Value = dragonLv3;
		
		GetComponent<PlayMakerFSM>().FsmVariables.GetFsmVector3("bladePos").Value = transform.position;
		GetComponent<PlayMakerFSM>().FsmVariables.GetFsmVector3("bladeRot").Value = transform.rotation.eulerAngles;

		SetPositionZ();
	}





	/// <summary>
	/// Places sword i on a circle of the given radius around the Shang and turns it to face
	/// outward; unlike the other placements it does not clear wander state.
	/// </summary>
	public void SetSwordStormPosition(int i, int interval ,int offset, float radius)
	{
		parentPos = DataManager.Instance.player.GetShang().transform.position;
		parentPos.z = 0 ;
		
		Vector3 temp = Vector3.zero;
		
		// Angle in degrees: i=2, interval=60, offset=30 gives 150, so with radius 3 the offset is
		// about (-2.6, 1.5).
		int loc = i * interval + offset;
		
		if(loc>360)
			loc -= 360;
		
		float locX = Mathf.Cos(loc * Mathf.Deg2Rad);
		float locY = Mathf.Sin(loc * Mathf.Deg2Rad);
		
		temp.x = locX * radius;
		temp.y = locY * radius; 
		
		temp.z = 0;
		
		transform.position = parentPos + temp;
		
		temp = transform.position;
		temp.z = 0; 
		
		Vector3 target = Vector3.Normalize(temp - parentPos);
		target.z = 0;
		
		Quaternion rot = Quaternion.FromToRotation(heading.normalized,target);
		
		float rotZ = rot.eulerAngles.magnitude;
		
		//handle direction
		if(rotZ>180f)
			rotZ -= 360f;
		
		rot = Quaternion.Euler(new Vector3(0.0f,0.0f,rotZ));
		
		heading  =  rot * heading;
		
		transform.rotation *= rot; 

		SetPositionZ(-1f);

		// The storm effect is the same for every level.
		GetComponent<PlayMakerFSM>().FsmVariables.GetFsmGameObject("bladeLight").Value = jianBao;

		GetComponent<PlayMakerFSM>().FsmVariables.GetFsmVector3("bladePos").Value = transform.position;
		GetComponent<PlayMakerFSM>().FsmVariables.GetFsmVector3("bladeRot").Value = transform.rotation.eulerAngles;

	}

	//for follow and attack behavior
	public void FollowingPlayer()
	{
		parentPos =  DataManager.Instance.player.GetShang().transform.position;
		parentPos.z = 0 ;
		parentHeading = DataManager.Instance.player.GetShang().GetComponent<PlatformerController>().movement.direction;

		Vector3 temPos = transform.position;
		temPos.z = 0;
		
		distanceToCenter = Vector3.Distance(parentPos + localPos,temPos);

		Vector3 N_follow = steeringBehaviour.steerForSeek(parentPos+localPos , velocity);   
		
		N_follow.z = 0;

		
		Vector3 N_separation = steeringBehaviour.steerForSeparation(otherSwords,space);

		Vector3 N_wander     = steeringBehaviour.steerForWander();


		if(distanceToCenter <= (2 * space))
			newfollowWeight = followWeight ;
		else
			newfollowWeight = Mathf.Pow(followWeight + (followWeight * distanceToCenter) ,2);

		Vector3 temp           = Vector3.zero;
	
		
		if(distanceToCenter > (2 * space)) 
		{
			// Wander state is cleared so it does not resume from stale values once the sword is
			// close again.
			steeringBehaviour.wanderVelocity = Vector3.zero;
			steeringBehaviour.wanderDirection = Vector3.zero;
			steeringBehaviour.wanderForce = Vector3.zero;

			Quaternion rot = Quaternion.FromToRotation(heading.normalized,N_follow.normalized);
			
			float rotZ = rot.eulerAngles.z;

			// A near-zero z Euler angle means the rotation was expressed about another axis, as
			// with opposite vectors, so the magnitude is used instead.
			if(rotZ<0.001 && rotZ >-0.001)
				rotZ = rot.eulerAngles.magnitude;

			//handle direction
			if(rotZ>180f)
				rotZ -= 360f;

			// Turning is limited to angulorSpeed degrees per call.
			rotZ = Mathf.Clamp(rotZ,-angulorSpeed,angulorSpeed);
			
			rot = Quaternion.Euler(new Vector3(0.0f,0.0f,rotZ));
			
			heading  =  rot * heading;
			
			transform.rotation *= rot; 

			Vector3 steeringForce = Vector3.zero;

			// Forward distance is the squared length of the weighted seek force times deltaTime,
			// capped at maxSpeed*deltaTime per call.
			steeringForce.x = (newfollowWeight * N_follow).sqrMagnitude * Time.deltaTime; 
			
			steeringForce = steeringBehaviour.TruncateLength(steeringForce,maxSpeed*Time.deltaTime);

			// The step is applied in local space, so the sword always moves along its facing;
			// MultiplyPoint3x4 also applies the transform's scale.
			Vector3 direction = transform.localToWorldMatrix.MultiplyPoint3x4(steeringForce);

			transform.position = direction;

			velocity = steeringForce;

		}	
		else
		{
			// Near the target the sword aligns with the Shang's movement direction and moves by a
			// blend of wander, separation and follow forces, not along its facing.
			Quaternion rot = Quaternion.FromToRotation(heading.normalized,parentHeading);

			float rotZ = rot.eulerAngles.magnitude;
			
			//handle direction
			if(rotZ>180f)
				rotZ -= 360f;

			rotZ = Mathf.Clamp(rotZ,-angulorSpeed,angulorSpeed);
			
			rot = Quaternion.Euler(new Vector3(0.0f,0.0f,rotZ));
			
			heading  =  rot * heading;
			
			transform.rotation *= rot; 
			

			temp = (wanderWeight * N_wander  + flockWeight * N_separation  + newfollowWeight * N_follow) * Time.deltaTime;

			temp.z = 0;

			temp = steeringBehaviour.TruncateLength(temp,maxSpeed*Time.deltaTime);

			transform.position += temp;

			velocity = temp;
			temp = optimazationFactor * temp + optimazationFactor * optimazationVector ;
			optimazationVector = temp;

		}

		// Depth is reapplied last because the moves above may change z.
		SetPositionZ();
	}

	/// <summary>
	/// Clears the steering behaviour's wander state so a new placement does not inherit earlier
	/// drift.
	/// </summary>
	public void Reset()
	{
		steeringBehaviour.wanderVelocity = Vector3.zero;
		steeringBehaviour.wanderDirection = Vector3.zero;
		steeringBehaviour.wanderForce = Vector3.zero;
	}





	//Flying to specific target



	public void FlyToTarget(GameObject target)
	{
		parentPos = target.transform.position;
		parentPos.z = 0;
		
		Vector3 temPos = transform.position;
		temPos.z = 0;
		
		distanceToCenter = Vector3.Distance(parentPos,temPos);
		
		Vector3 N_follow = steeringBehaviour.steerForSeek(parentPos, velocity);   
		
		N_follow.z = 0;

		if(distanceToCenter <= (2 * space))
			newfollowWeight = followWeight ;
		else
			newfollowWeight = Mathf.Pow(followWeight + (followWeight * distanceToCenter) ,2);
		steeringBehaviour.wanderVelocity = Vector3.zero;
		steeringBehaviour.wanderDirection = Vector3.zero;
		steeringBehaviour.wanderForce = Vector3.zero;

		Quaternion rot = Quaternion.FromToRotation(heading.normalized,N_follow.normalized);
		
		float rotZ = rot.eulerAngles.z;
		
		if(rotZ<0.001 && rotZ >-0.001)
			rotZ = rot.eulerAngles.magnitude;

		//handle direction
		if(rotZ>180f)
			rotZ -= 360f;
		
		rotZ = Mathf.Clamp(rotZ,-angulorSpeed,angulorSpeed);
		
		rot = Quaternion.Euler(new Vector3(0.0f,0.0f,rotZ));
		
		heading  =  rot * heading;
		
		transform.rotation *= rot; 
		

		Vector3 steeringForce = Vector3.zero;
		
		steeringForce.x = (newfollowWeight * N_follow).sqrMagnitude * Time.deltaTime; 
		
		//normalize the force
		steeringForce = steeringBehaviour.TruncateLength(steeringForce,rushMaxSpeed*Time.deltaTime);
		
		Vector3 direction = transform.localToWorldMatrix.MultiplyPoint3x4(steeringForce);
		
		transform.position =  direction ;
		
		velocity = steeringForce;
	}

	/// <summary>
	/// Velocity builds up by acceleration*followWeight*direction*deltaTime and is capped at
	/// rushMaxSpeed: with 50, 4.5 and deltaTime 0.02 it gains 4.5 per call and reaches 20 within 5
	/// calls. The turn is limited to angulorSpeed, but movement follows velocity in world space,
	/// not the facing.
	/// </summary>
	public void FlyToDirection(Vector3 direction)
	{

		velocity = velocity + acceleration * followWeight * direction * Time.deltaTime ;  //f = ma, v = v0 +at , where t = deltatime

		velocity = steeringBehaviour.TruncateLength(velocity,rushMaxSpeed);

		steeringBehaviour.wanderVelocity = Vector3.zero;
		steeringBehaviour.wanderDirection = Vector3.zero;
		steeringBehaviour.wanderForce = Vector3.zero;

		Quaternion rot = Quaternion.FromToRotation(heading.normalized,direction.normalized);
		
		float rotZ = rot.eulerAngles.z;
		
		//handle direction
		
		if(rotZ<0.001 && rotZ >-0.001)
			rotZ = rot.eulerAngles.magnitude;

		if(rotZ>180f)
			rotZ -= 360f;
		
		rotZ = Mathf.Clamp(rotZ,-angulorSpeed,angulorSpeed);
		
		rot = Quaternion.Euler(new Vector3(0.0f,0.0f,rotZ));
		
		heading  =  rot * heading;
		
		transform.rotation *= rot; 
		
		Vector3 temp           = Vector3.zero;
			
		
		temp = velocity * Time.deltaTime;



		transform.position += temp;

	}

	/// <summary>
	/// Same speed build-up as FlyToDirection, but along the current heading and without turning.
	/// </summary>
	public void FlyForward()
	{

		velocity = velocity + acceleration * followWeight * heading * Time.deltaTime ;  //f = ma, v = v0 +at , where t = deltatime
		
		velocity = steeringBehaviour.TruncateLength(velocity,rushMaxSpeed);
		
		Vector3 temp           = Vector3.zero;
		
		
		temp = velocity * Time.deltaTime;
		
		
		
		transform.position += temp;

	}
	



	//defend within the circle
	public void DefenseMovement()
	{

		Vector3 temp           = Vector3.zero;

		temp.x = rushMaxSpeed * Time.deltaTime;

		Vector3 target = transform.localToWorldMatrix.MultiplyPoint3x4(temp);
		
		transform.position = target ;

	}

	/// <summary>
	/// Depth follows the Shang plus the stored start offset, which is 0 except for Normal swords.
	/// </summary>
	private void SetPositionZ()
	{
		Vector3 temp = transform.position;
		
		temp.z = DataManager.Instance.player.GetShang().transform.position.z + localPosZ;
		
		transform.position = temp;
	}
	
	/// <summary>
	/// Same as above, with an explicit offset from the Shang's depth.
	/// </summary>
	private void SetPositionZ(float z)
	{
		Vector3 temp = transform.position;
		
		temp.z = DataManager.Instance.player.GetShang().transform.position.z + z;
		
		transform.position = temp;
	}

	
}
