/*
 * Moves one CharacterController enemy each frame under a PlayMaker FSM named "LogicFSM". Update
 * copies that FSM's flags and "Space" string into fields, then UpdateMove runs these steps in
 * order: fall checks, gravity, acceleration and friction, carrying by a moving platform, and
 * finally one controller.Move. The public Apply*, Turn* and Blink* methods only write into the
 * shared movement state (speeds, accelerations, gravity, facing, blinkOffset); the next UpdateMove
 * turns that state into motion. A platform under the enemy is picked up by OnControllerColliderHit
 * during a Move and is used for carrying on the following frame.
 */
using UnityEngine;
using System;

public class EnemyController : MonoBehaviour
{
	/// <summary>
	/// When false, Update returns at once, so facing, FSM syncing and all movement stop for this
	/// unit.
	/// </summary>
	public bool moveableUnit = true;

	/// <summary>
	/// Holds both the inspector-tuned constants and the runtime speeds, accelerations and facing
	/// that every motion method in this class reads and writes.
	/// </summary>
	public EnemyController.EnemyControllerMovenment movement;
	
    /// <summary>
    /// Frame-time counter for the start-up wait in Update, compared against senceLoadingTime (2 s).
    /// </summary>
    private float timer = 0.0f;
    private float senceLoadingTime = 2.0f;

    /// <summary>
    /// The last "Space" value copied from the FSM; CalApex, CalSpeed and ApplyRun compare it with
    /// "air" and "ground".
    /// </summary>
    [NonSerialized]
    public string space = "none";
    /// <summary>
    /// The value space held before the latest SetSpace call. While Update keeps syncing, this is
    /// the previous frame's space.
    /// </summary>
    [NonSerialized]
    public string lastSpace = "none";
    [NonSerialized]
    public bool moveable = false;
    [NonSerialized]
    public bool jumpable = false;
    [NonSerialized]
    public bool atkable = false;
    [NonSerialized]
    public bool atkedable = false;
    [NonSerialized]
    public GameObject player;
    [NonSerialized]
    public Enemy enemy;
    [NonSerialized]
    public PlayMakerFSM logicFSM;
    [NonSerialized]
    public CharacterController controller;
    [NonSerialized]
    public EnemyMoveStateHelper moveStateHelper;
    /// <summary>
    /// The collider transform that the most recent downward Move landed on. It is set by
    /// OnControllerColliderHit and cleared each frame before the main Move.
    /// </summary>
    private Transform activePlatform;
    /// <summary>
    /// The enemy's position in the platform's local space, saved after the Move so the next frame
    /// can see how far the platform carried that point.
    /// </summary>
    private Vector3 activeLocalPlatformPoint;
    private Vector3 activeGlobalPlatformPoint;
    /// <summary>
    /// When false, platform displacement is still computed but not applied, so the enemy is not
    /// carried.
    /// </summary>
    public bool isActivePlatform = true;

    /// <summary>
    /// Added to the frame's displacement without scaling by deltaTime and never reset here, so it
    /// acts as a fixed per-frame drift.
    /// </summary>
    public Vector3 moveOffset;
    /// <summary>
    /// A one-shot displacement set by BlinkToTarget. UpdateMove adds its x and y to the next Move
    /// and then zeroes it.
    /// </summary>
    public Vector3 blinkOffset;

    public bool blinkIgnoreGround;
    public bool blinkIgnoreLevelAttribute;

    [NonSerialized]
    public GameObject ControllerHitObject;
	
	#region MONO_BEHAVIOUR
	protected virtual void Awake()
	{
		enemy = GetComponent<Enemy>();
		controller = GetComponent<CharacterController>();

        // Only the first component whose FsmName is "LogicFSM" is kept. Update and most methods
        // read logicFSM, so the object needs such an FSM.
        PlayMakerFSM[] FSMs = GetComponents<PlayMakerFSM>();
        foreach (PlayMakerFSM fsm in FSMs)
        {
            if (fsm.FsmName.Equals("LogicFSM"))
            {
                logicFSM = fsm;
                break;
            }
        }

        blinkIgnoreGround = false;
        blinkIgnoreLevelAttribute = false;

        timer = 0.0f;
    }

    private void OnEnable()
    {
        // Every enable resets facing to -x, overriding the +x initializer in
        // EnemyControllerMovenment.
        movement.direction = new Vector3(-1.0f, 0.0f, 0.0f);

        isActivePlatform = true;
    }

    protected virtual void Start()
	{
        player = DataManager.Instance.player.playerObject;
        
        moveStateHelper = GetComponentInChildren<EnemyMoveStateHelper>();
	}
    
	protected virtual void Update()
	{
		if (!moveableUnit)
		{
			return;
		}

        // Enemies placed in the scene wait for the scene to load; dynamically created ones skip
        // this. Example: at 1.2 s since start with timer 0.5, the frame only adds deltaTime to
        // timer and returns. Processing starts once realtime or timer reaches 2 s.
        if (!enemy.dynamicCreated)
        {
            if (Time.realtimeSinceStartup < senceLoadingTime)
            {
                if (timer < senceLoadingTime)
                {
                    timer += Time.deltaTime;

                    return;
                }
            }
        }
		
		// Traps keep their rotation. Other units take one rotation when direction.x is positive
		// and identity otherwise, including when x is zero.
		if (enemy.type != Enemy.EnemyType.Trap)
		{
			if (movement.direction.x > 0.0f)
			{
				transform.localRotation = new Quaternion(0.0f, 180.0f, 0.0f, 0.0f);
			}
			else
			{
				transform.localRotation = new Quaternion();
			}
		}

        // In "standwait" the facing above is still applied, but no FSM values are copied and
        // nothing moves.
        if (logicFSM.ActiveStateName == "standwait")
        {
            return;
        }

        // The FSM is synced first so this frame's movement uses the current space and flags.
        UpdataFSM();
        UpdateMove();
    }

    protected virtual void UpdataFSM()
    {
        moveable = logicFSM.FsmVariables.GetFsmBool("Moveable").Value;

        jumpable = logicFSM.FsmVariables.GetFsmBool("Jumpable").Value;

        atkable = logicFSM.FsmVariables.GetFsmBool("Atkable").Value;

        atkedable = logicFSM.FsmVariables.GetFsmBool("Atkedable").Value;
        
		// Goes through SetSpace so lastSpace keeps the previous value.
		SetSpace(logicFSM.FsmVariables.GetFsmString("Space").Value);
    }
	#endregion

	protected virtual void OnDeath()
	{
	}

	protected virtual void UpdateMove()
	{
		if (moveStateHelper.isGround)
        {
            // Touching ground restores the fall cap to a fixed 20, not to the inspector value of
            // maxFallSpeed.
            movement.maxFallSpeed = 20.0f;
        } 
        //落到地面上方
        CheckStepFall();
        
        //计算空中最高点
        CalApex();
        //计算空中掉落在地面的状态
        CalFallGround();
        //计算控制角色上下左右移动的速度
        CalSpeed();
        
        
        
    
        if (activePlatform != null)
        {

            // Maps the saved local point back to world space. The difference from the saved world
            // position is how far the platform moved since last frame. Example: if the platform
            // slid 0.3 right, the enemy is moved 0.3 right before its own motion.
            var newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
            var moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
            
            //判断是否为有效平台
            if (moveDistance != Vector3.zero && isActivePlatform)
            {
                controller.Move(moveDistance);
            }
                
            
        }
        


        // Cleared so that only a hit during this frame's Move can set up carrying for the next
        // frame.
        activePlatform = null;


        //计算运动方向和长度
        Vector3 velocity = new Vector3(movement.horizontalSpeed * movement.direction.x, movement.verticalSpeed, 0.0f);
        // Example: horizontalSpeed 3, direction.x -1, verticalSpeed -2 and deltaTime 0.02 give
        // (-0.06, -0.04, 0). A negative horizontalSpeed moves against the facing.
        velocity *= Time.deltaTime;

        //角色上升或某些特定状态，可以穿过下面的透明平台
        if (movement.verticalSpeed > 0.0f || logicFSM.ActiveStateName == "jump down")
        {
            IgnoreCollision("floor1");
        }
        else
        {
            EnableCollision("floor1");
        }

        // For a blink, all ground, floor and wall tags are ignored for this single Move and
        // restored right after it.
        if (blinkIgnoreGround)
        {
            IgnoreCollision("ground");
            IgnoreCollision("floor1");
            IgnoreCollision("floor2");
            IgnoreCollision("wall1");
            IgnoreCollision("wall2");
        }

        if (blinkIgnoreLevelAttribute)
        {
            IgnoreCollision("LevelAttributes");
        }

        velocity = velocity + moveOffset;

        // The blink's z is dropped, so a blink never changes depth.
        velocity = velocity + new Vector3(blinkOffset.x, blinkOffset.y, 0.0f);
        
        blinkOffset = Vector3.zero;

        // OnControllerColliderHit fires during this call and may set activePlatform again.
        movement.collisionFlags = controller.Move(velocity);
        
        if (blinkIgnoreGround)
        {
            EnableCollision("ground");
            EnableCollision("floor1");
            EnableCollision("floor2");
            EnableCollision("wall1");
            EnableCollision("wall2");

            blinkIgnoreGround = false;
        }

        if (blinkIgnoreLevelAttribute)
        {
            EnableCollision("LevelAttributes");

            blinkIgnoreLevelAttribute = false;
        }

        // Saves the landing point for the platform carry on the next frame.
        if (activePlatform != null)
        {
            activeGlobalPlatformPoint = transform.position;
            activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
        }
	}

    //碰撞事件
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        //角色向下移动，接触到平台
        if (hit.moveDirection.y < -0.9f)
        {
            //判断碰撞平台是否为特殊平台
            if (hit.normal.y > 0.5f)
            {
                // Counts as standing on a platform only when moving almost straight down (y below
                // -0.9) onto a surface whose normal has y above 0.5, which means a slope under
                // 60°.
                activePlatform = hit.collider.transform;
            }
        }

        // Records the last object hit in any direction, including walls and ceilings.
        ControllerHitObject = hit.gameObject;

    }
	
	/// <summary>
	/// hangTime counts seconds off the ground and resets on landing. After more than 0.1 s
	/// airborne, walking, standing and dash states get "StepFall", and landing or juggled states
	/// get "AirFall". The short grace time lets small bumps pass without a fall.
	/// </summary>
	protected virtual void CheckStepFall()
	{
        //落到地面上
        if (moveStateHelper.isGround)
        {
            movement.hangTime = 0.0f;
        }

        //在空中计算
        if (!moveStateHelper.isGround)
        {
            movement.hangTime += Time.deltaTime;
        }

        if (!moveStateHelper.isGround && movement.hangTime > 0.1f)
        {
            if (logicFSM.ActiveStateName == "ground run" ||
                logicFSM.ActiveStateName == "run away" ||
                logicFSM.ActiveStateName == "free run" ||
                logicFSM.ActiveStateName == "ground stand" ||
                logicFSM.ActiveStateName == "dash back" ||
                logicFSM.ActiveStateName == "dash front")
            {
                logicFSM.Fsm.Event("StepFall");
                return;
            }
        }
        
        if (!moveStateHelper.isGround && movement.hangTime > 0.1f)
        {
            if (logicFSM.ActiveStateName == "fall toground" ||
                logicFSM.ActiveStateName == "ground atked j front" ||
                logicFSM.ActiveStateName == "ground atked j back" ||
                logicFSM.ActiveStateName == "ground atked j")
            {
                logicFSM.Fsm.Event("AirFall");
            }
        }
	}

    public virtual void EnableCollision(string tag)
    {
        // Only active objects with this tag are found. Self and objects whose collider is missing
        // or disabled are skipped.
        GameObject[] groundObject = GameObject.FindGameObjectsWithTag(tag);

        foreach (GameObject ground in groundObject)
        {
            if (ground.GetComponent<Collider>() && ground != gameObject && ground.collider.enabled)
            {
                Physics.IgnoreCollision(gameObject.collider, ground.collider, false);
            }
        }
    }

    public virtual void IgnoreCollision(string tag)
    {
        GameObject[] groundObject = GameObject.FindGameObjectsWithTag(tag);

        foreach (GameObject ground in groundObject)
        {
            if (ground.GetComponent<Collider>() && ground != gameObject && ground.collider.enabled)
            {
                Physics.IgnoreCollision(gameObject.collider, ground.collider, true);
            }
        }
    }

    public virtual void IgnoreEnemyCollision()
    {
        // Has no matching re-enable method in this class. Collisions ignored here stay ignored
        // until Physics.IgnoreCollision is called again with false.
        GameObject[] groundObject = GameObject.FindGameObjectsWithTag("enemy");

        foreach (GameObject ground in groundObject)
        {
            if (ground.GetComponent<Collider>() && ground != gameObject && ground.collider.enabled)
            {
                Physics.IgnoreCollision(gameObject.collider, ground.collider, true);
            }
        }
    }

    public Vector3 Forward()
    {
        return movement.direction;
    }

    public Vector3 Velocity()
    {
        return movement.velocity;
    }




    #region 空间为空气的FUNCTION

    //计算空中最高点
    protected virtual void CalApex()
    {
        // Marks the apex once, on the first airborne frame when vertical speed is zero or lower.
        // ApplyMoveToAir clears the mark again.
        if (space.Equals("air") && (!movement.reachedApex) && (movement.verticalSpeed <= 0.0d))
        {
            movement.reachedApex = true;
        }
    }

    //计算空中掉落在地面的状态
    protected virtual void CalFallGround()
    {
        // Landing from a fall stops horizontal acceleration and lets CalSpeed brake with friction.
        if (logicFSM.ActiveStateName == "fall toground")
        {
            movement.hAcceleration = 0.0f;
            movement.smoothStop = true;
        }

    }

    //计算玩家物理运动的v,vV
    //v == velocity(水平加速度)
    //vV == Vertical Velocity(垂直加速度)
    protected virtual void CalSpeed()
    {
        if (space.Equals("air") || !moveStateHelper.isGround)
        {
            // Integrates gravity only when in air or off the ground. Example: speed 0, gravity 40,
            // vAcceleration 0 and dt 0.02 give -0.8 after one frame. The speed stops at
            // -maxFallSpeed.
            movement.verticalSpeed = (movement.verticalSpeed + (movement.vAcceleration - movement.gravity) * Time.deltaTime);
            movement.verticalSpeed = Mathf.Max(movement.verticalSpeed, -movement.maxFallSpeed);
        }
        //水平
        if (movement.smoothStop)
        {
            if (movement.horizontalSpeed > 0.0f)
            {
                // Friction moves speed toward zero by frictionSpeed·dt without crossing it.
                // Example: 3 - 25·0.02 = 2.5.
                movement.horizontalSpeed = movement.horizontalSpeed - movement.frictionSpeed * Time.deltaTime;
                movement.horizontalSpeed = Mathf.Max(movement.horizontalSpeed, 0.0f);
            }
            else if (movement.horizontalSpeed < 0.0f)
            {
                movement.horizontalSpeed = movement.horizontalSpeed + movement.frictionSpeed * Time.deltaTime;
                movement.horizontalSpeed = Mathf.Min(movement.horizontalSpeed, 0.0f);
            }
            else
            {
                // smoothStop turns off only on a frame that starts with speed exactly zero, one
                // frame after friction reaches zero.
                movement.smoothStop = false;
            }
        }
        else
        {

            movement.horizontalSpeed += movement.hAcceleration * Time.deltaTime;

            // A maxHSpeed of -1 means no limit. A positive acceleration caps speed from above, and
            // a negative one uses maxHSpeed as a floor. Example: ApplyHAccelerationTo(-10, -4)
            // lowers speed until it settles at -4.
            if (movement.maxHSpeed != -1.0f)
            {
                //正向加速度
                if (movement.hAcceleration > 0.0f)
                {
                    movement.horizontalSpeed = Mathf.Min(movement.horizontalSpeed, movement.maxHSpeed);

                }//反向加速度
                else if (movement.hAcceleration < 0.0f)
                {
                    movement.horizontalSpeed = Mathf.Max(movement.horizontalSpeed, movement.maxHSpeed);
                }
            }
        }
    }

    #endregion


    #region input

    public virtual void SetMoveable(bool value)
    {
        moveable = value;
    }

    public virtual void SetJumpable(bool value)
    {
        jumpable = value;
    }

    public virtual void SetAtkable(bool value)
    {
        atkable = value;
    }

    public virtual void SetAtkedable(bool value)
    {
        atkedable = value;
    }

    public virtual void SetSpace(string value)
    {
        lastSpace = space;
        space = value;
    }

    #endregion


    #region ENEMY ACTION
    //飞天
    public virtual void FlyingAround()
    {
    }

    /// <summary>
    /// Restores the inspector gravity after DisableGraviry, MakeStay or ApplyGravity.
    /// </summary>
    public virtual void ResetGravity()
    {
        movement.gravity = movement.norGravity;
    }

    //失重
    public virtual void DisableGraviry()
    {
        movement.gravity = 0.0f;
    }

    public virtual void ApplyGravity(float gravity)
    {
        movement.gravity = gravity;
    }

    public virtual void ApplySpeed(float vSpeed, float hSpeed)
    {
        // Removes any speed limit so the added speed is not clamped.
        movement.maxHSpeed = -1.0f;

        movement.verticalSpeed += vSpeed;

        // hSpeed is subtracted when the enemy faces the player and added when it faces away.
        // Either way, a positive hSpeed drives the enemy away from the player. It does nothing if
        // the x positions are equal or direction.x is not exactly ±1.
        if ((player.transform.position.x > gameObject.transform.position.x && movement.direction.x == 1.0f) ||
            (player.transform.position.x < gameObject.transform.position.x && movement.direction.x == -1.0f))
        {
            movement.horizontalSpeed -= hSpeed;
        }
        else
            if ((player.transform.position.x > gameObject.transform.position.x && movement.direction.x == -1.0f) ||
                (player.transform.position.x < gameObject.transform.position.x && movement.direction.x == 1.0f))
        {
            movement.horizontalSpeed += hSpeed;
        }
    }

    public virtual void ApplyAcceleration(float vAcceleration, float hAcceleration)
    {
        movement.maxHSpeed = -1.0f;

        // Same sign rule as ApplySpeed, applied to accelerations, which add up across calls.
        movement.vAcceleration += vAcceleration;

        if ((player.transform.position.x > gameObject.transform.position.x && movement.direction.x == 1.0f) ||
            (player.transform.position.x < gameObject.transform.position.x && movement.direction.x == -1.0f))
        {
            movement.hAcceleration -= hAcceleration;
        }
        else
            if ((player.transform.position.x > gameObject.transform.position.x && movement.direction.x == -1.0f) ||
                (player.transform.position.x < gameObject.transform.position.x && movement.direction.x == 1.0f))
        {
            movement.hAcceleration += hAcceleration;
        }
    }

    public virtual void ApplySpeedSelf(float vSpeed, float hSpeed)
    {
        // Speeds are added along the enemy's own facing, without regard to the player.
        movement.maxHSpeed = -1.0f;

        movement.verticalSpeed += vSpeed;

        movement.horizontalSpeed += hSpeed;
    }

    public virtual void ApplyHAccelerationTo(float hAcceleration, float maxHSpeed)
    {
        // Unlike ApplyAcceleration, this replaces the acceleration and sets a limit that CalSpeed
        // enforces.
        movement.hAcceleration = hAcceleration;
        movement.maxHSpeed = maxHSpeed;
    }

    //上升
    public virtual void ApplyMoveToAir(float height)
    {
        // Launch speed is √(2·h·k·norGravity), where k = 4.32 - 0.72·ln(weight), so heavier
        // enemies jump lower. Example: weight 1, h 2, g 40 gives k 4.32 and a speed of about 26.3.
        // k reaches zero near weight 403.
        float weightFactor = -0.72f * Mathf.Log(enemy.weight) + 4.32f;
        float vs = Mathf.Sqrt(2 * height * weightFactor * movement.norGravity);
        movement.verticalSpeed = vs;
        movement.reachedApex = false;
        // The FSM's "Space" is set to "air"; the space field picks it up at the next UpdataFSM.
        logicFSM.FsmVariables.GetFsmString("Space").Value = "air";
    }

    //停留
    public virtual void MakeStay()
    {
        // Reads the FSM variable directly, so the check also sees a change written earlier in the
        // same frame.
        string space = logicFSM.FsmVariables.GetFsmString("Space").Value;

        if (space.Equals("ground"))
        {
            // On the ground, gravity stays normal and only horizontal motion is stopped.
            movement.gravity = movement.norGravity;
            movement.horizontalSpeed = 0.0f;
            movement.hAcceleration = 0.0f;
            movement.maxHSpeed = -1.0f;
            movement.smoothStop = false;
        }
        else
        {
            // Elsewhere, all motion and gravity are zeroed so the enemy hangs in place until
            // gravity is restored.
            movement.gravity = 0.0f;
            movement.verticalSpeed = 0.0f;
            movement.horizontalSpeed = 0.0f;
            movement.vAcceleration = 0.0f;
            movement.hAcceleration = 0.0f;
        }
    }

    public virtual void MakeVerticalStay()
    {
        movement.gravity = 0.0f;
        movement.verticalSpeed = 0.0f;
        movement.vAcceleration = 0.0f;
    }

    //文件传入的force单位为N
    public virtual void ApplyForce(float vectorForce, float horizontalForce, float verticalForce, GameObject attacker)
    {
        // Each force is divided by weight and halved, and the angle to the attacker (in degrees)
        // splits vectorForce between the two axes. Example: vectorForce 100, weight 10 and angle
        // 90 give vMoveCur 5, finalHMove about 0 and finalVertMove 5.
        movement.maxHSpeed = -1.0f;
        //公式为 M(加速度) = F(力)/W(重量)
        float vMove = vectorForce / enemy.weight;
        float hMove = horizontalForce / enemy.weight;
        float vertMove = verticalForce / enemy.weight;
        //自动减少50 % 的移动能量,当前,还无法控制Enemy的移动
        float vMoveCur = vMove * 0.5f;
        float hMoveCur = hMove * 0.5f;
        float vertMoveCur = vertMove * 0.5f;
        //计算所在角度
        float playerAngle = 0.0f;
        if (attacker != null)
        {
            playerAngle = System.Math.Abs(AIUtil.CalAngle(gameObject, attacker));
        }
        //推动距离
        float offset_x = Mathf.Sin(playerAngle * Mathf.PI / 180.0f) * vectorForce;
        //计算角度产生的力
        float finalHMove = Mathf.Cos(playerAngle * Mathf.PI / 180.0f) * vMoveCur + hMoveCur;
        float finalVertMove = Mathf.Sin(playerAngle * Mathf.PI / 180.0f) * vMoveCur + vertMoveCur;

        string space = logicFSM.FsmVariables.GetFsmString("Space").Value;

        if (space == "ground")
        {
            // On the ground no vertical speed is added.
            finalVertMove = 0.0f;
        }
        else if (space == "air")
        {
            if (verticalForce > 0.0f || offset_x > 0.0f)
            {
                if (enemy.applyYForce)
                {
                    enemy.ApplyYForce(verticalForce + offset_x);
                }
            }
        }

        float direction = 0.0f;

        if (attacker == null)
        {
            // With no attacker, direction is opposite to the facing, so the code below subtracts
            // and pushes the enemy backward.
            direction = -movement.direction.x;
        }
        else
        {

            if (attacker.GetComponent<PlatformerController>())
            {
                direction = attacker.GetComponent<PlatformerController>().movement.direction.x;
            }
            else if (attacker.GetComponent<EnemyController>())
            {
                direction = attacker.GetComponent<EnemyController>().movement.direction.x;
            }
        }
        
        // Adding when facing the same way and subtracting when facing the opposite way both push
        // along the attacker's facing. An attacker with neither controller gives direction 0, so
        // no horizontal push.
        if (direction == movement.direction.x)
        {
            movement.horizontalSpeed = movement.horizontalSpeed + finalHMove;
        }
        else if (direction == -movement.direction.x)
        {
            movement.horizontalSpeed = movement.horizontalSpeed - finalHMove;
        }

        movement.verticalSpeed = movement.verticalSpeed + finalVertMove;

    }

    /// <summary>
    /// Stops all motion and clears limits but leaves gravity as it is.
    /// </summary>
    public virtual void ApplyStand()
    {
        movement.hAcceleration = 0.0f;
        movement.vAcceleration = 0.0f;
        movement.horizontalSpeed = 0.0f;
        movement.verticalSpeed = 0.0f;
        movement.maxHSpeed = -1.0f;
        movement.smoothStop = false;
    }

    public virtual void MoveBack()
    {
        movement.maxHSpeed = -1.0f;
        // A negative speed walks backward while facing stays the same.
        movement.horizontalSpeed = -movement.walkSpeed;
    }

    //移动
    public virtual void ApplyMove(int direct, bool turn)
    {
        // If turn is true, the enemy faces direct and walks forward. If turn is false, facing is
        // kept and the enemy walks forward when direct matches it or is 0, and backward when
        // direct is opposite.
        movement.smoothStop = false;

        movement.maxHSpeed = -1.0f;
        if (turn)
        {
            if (direct != 0)
            {
                movement.direction.x = direct;
            }

            movement.horizontalSpeed = movement.walkSpeed;
        }
        else
        {
            if (direct != 0)
            {
                if (movement.direction.x == direct)
                {
                    movement.horizontalSpeed = movement.walkSpeed;
                }
                else
                {
                    movement.horizontalSpeed = -movement.walkSpeed;
                }
            }
            else
            {
                movement.horizontalSpeed = movement.walkSpeed;
            }
        }
    }

    //跳
    public virtual void ApplyJump()
    {
        ApplyMoveToAir(enemy.JumpHeight);
    }

    //向前跳
    public virtual void JumpToPlayer()
    {
        ApplyMoveToAir(enemy.JumpHeight);

        // Horizontal distance to the player divided by √(2·JumpHeight/norGravity), capped at
        // walkSpeed. Example: distance 6, height 2 and gravity 40 give about 19, which is capped
        // to 3. The enemy moves along its current facing.
        movement.horizontalSpeed = Mathf.Abs(AIUtil.CalX(gameObject, player)) / Mathf.Sqrt(2.0f * enemy.JumpHeight / movement.norGravity);
        movement.horizontalSpeed = Mathf.Min(movement.walkSpeed, movement.horizontalSpeed);
    }

    public virtual void ApplyTurn(int direct)
    {
        // Turning to the opposite side flips speed and acceleration, as TurnAround does.
        if (movement.direction.x == -direct)
        {
            // Negating speed together with facing keeps the world-space horizontal velocity
            // unchanged.
            movement.horizontalSpeed *= -1.0f;
            movement.hAcceleration *= -1.0f;
        }

        // direct 0 sets facing to zero, which removes horizontal motion in UpdateMove.
        movement.direction.x = direct;
    }

    public virtual void TurnAround()
    {
        // Flipping facing, speed and acceleration together changes only where the enemy looks; its
        // motion in the world continues as before.
        movement.direction.x = -movement.direction.x;

        movement.horizontalSpeed *= -1.0f;
        
        movement.hAcceleration *= -1.0f;
    }

    public virtual void BlinkToPlayer(Vector2 offset)
    {
        Vector3 offsetVector = Vector3.zero;

        // The offset's x is mirrored by the player's facing, so a positive offset.x places the
        // enemy behind the player. Ground is ignored but level attributes are not.
        if (player.GetComponent<PlatformerController>().movement.direction.x == -1.0f)
        {
            offsetVector = new Vector3(offset.x, offset.y, 0.0f);
        }
        else
        {
            offsetVector = new Vector3(-offset.x, offset.y, 0.0f);
        }

        BlinkToTarget(player.transform.position, offsetVector, true, false);
    }

    public virtual void BlinkToTarget(GameObject target, Vector2 offset)
    {   
        BlinkToTarget(target.transform.position, new Vector3(offset.x, offset.y, 0.0f), true, true);
    }

    public virtual void BlinkToTarget(Vector3 tartget, Vector3 offset)
    {
        BlinkToTarget(tartget, offset, true, true);
    }

    public virtual void BlinkToTarget(Vector3 tartget, Vector3 offset, bool ignoreGround, bool ignoreLevelAttribute)
    {
        // Stores the displacement from the current position to target plus offset. The next
        // UpdateMove applies it once, and a later call before that replaces it.
        blinkOffset = tartget + offset - gameObject.transform.position;

        blinkIgnoreGround = ignoreGround;

        blinkIgnoreLevelAttribute = ignoreLevelAttribute;
    }

    public virtual void ApplyRun(int direct)
    {
        // Uses space from the last FSM sync; off the ground the call does nothing.
        if (space.Equals("ground"))
        {
            ApplyMove(direct, false);
        }
    }

    //用于Jump攻击的前跳
    public virtual void ApplyJumpFront()
    {
        ApplyMoveToAir(enemy.JumpHeight);
        movement.horizontalSpeed = movement.walkSpeed;
    }

    public virtual void TurnToPlayer()
    {
        // Refreshes the cached player from enemyAI before turning.
        player = enemy.enemyAI.player;
        TurnToPlayer(player);
    }

    public virtual void TurnToPlayer(GameObject player)
    {
        if (player == null || gameObject == null)
        {
            return;
        }
        else
            //player在右边
            if (player.transform.position.x > gameObject.transform.position.x)
            {
                ApplyTurn(1);
            }//player在左边
            else
                if (player.transform.position.x < gameObject.transform.position.x)
                {
                    ApplyTurn(-1);
                }
    }

    public virtual void Destroy()
    {
        UnityEngine.Object.Destroy(gameObject);
    }

    public bool IsFaceTarget(GameObject target)
    {
        // A null target counts as faced. Equal x positions return false.
        if (target == null)
        {
            return true;
        }

        //player在右边，方向1
        if ((target.transform.position.x > gameObject.transform.position.x && movement.direction.x == 1.0f) ||
            //player在左边，方向-1
            (target.transform.position.x < gameObject.transform.position.x && movement.direction.x == -1.0f))
        {
            return true;
        }

        return false;
    }

    public bool IsFacePlayer()
    {
        GameObject playerObject = enemy.enemyAI.player;

        return IsFaceTarget(playerObject);
    }
    #endregion

    /// <summary>
    /// Fields with [NonSerialized] are runtime state reset by their initializers. The rest are
    /// inspector-tuned constants.
    /// </summary>
    [Serializable]
    public class EnemyControllerMovenment
    {
        public float walkSpeed = 3.0f;
        public float norGravity = 40.0f;
        public float maxFallSpeed = 20.0f;
        public float maxFloatingSpeed = 8.0f;
        public float maxEvadeSpeed = 1.0f;
        public float frictionSpeed = 25.0f;

        [NonSerialized]
        public float maxHSpeed = -1.0f; 
        [NonSerialized]
        public float gravity = 40.0f;
        [NonSerialized]
        public float verticalSpeed = 0.0f;
        [NonSerialized]
        public float horizontalSpeed = 0.0f;
        [NonSerialized]
        public float verticalOffset = 0.0f;
        [NonSerialized]
        public float horizontalOffset = 0.0f;
        [NonSerialized]
        public float speed = 0.0f;
        [NonSerialized]
        public bool isMoving = false;
        [NonSerialized]
        public bool smoothStop = false;
        [NonSerialized]
        public CollisionFlags collisionFlags;
        [NonSerialized]
        public Vector3 direction = new Vector3(1.0f, 0.0f, 0.0f);
        [NonSerialized]
        public Vector3 velocity = Vector3.zero; 
        [NonSerialized]
        public float hangTime = 0.0f;
        [NonSerialized]
        public float vAcceleration = 0.0f;
        [NonSerialized]
        public float hAcceleration = 0.0f;
        [NonSerialized]
        public bool reachedApex = false;
    }
}
