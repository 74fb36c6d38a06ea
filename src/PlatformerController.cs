using UnityEngine;
using System;

/// <summary>
/// Moves a player object of the platform levels: walking and jumping from its player's input,
/// double jump, dropping through floor1 platforms, gravity, the animations' root motion
/// (moveOffset, set by EM2DMoveHandler) and moving platforms, all through the CharacterController.
/// The heroes' logic FSMs (LogicFSMHun, LogicFSMShang) hold the states: behaviorLogic is the one of
/// the hero in control, its "CanControl" variable lets the input through, and it gets the movement
/// events "Run", "RunStop", "Jump", "DoubleJump", "Fall" and "Land".
/// In Single mode the object carries both heroes and the change button switches between them.
/// </summary>
public class PlatformerController : PlayerController
{
	//	whose input drives this object
	public ThisPlayer thisPlayer = ThisPlayer.player1;
	//	the hero in control
	public CurPlayer curPlayer = CurPlayer.Hun;

	public PlatformerController.PlatformerControllerMovement movement = new PlatformerController.PlatformerControllerMovement();
	public PlatformerController.PlatformerControllerJumping jump = new PlatformerController.PlatformerControllerJumping();

	[NonSerialized]
	public CharacterController controller;
	[NonSerialized]
	public MoveHelper moveHelper;
	[NonSerialized]
	public HunStatus hunStatus;
	[NonSerialized]
	public ShangStatus shangStatus;
	[NonSerialized]
	public PlayMakerFSM behaviorLogic;
	[NonSerialized]
	public PlayMakerFSM behaviorLogicHun;
	[NonSerialized]
	public PlayMakerFSM behaviorLogicShang;

	// What the last Move touched.
	[NonSerialized]
	public GameObject ControllerHitObject;

	// Taken from the FSM's "CanControl" each frame.
	[NonSerialized]
	public bool canControl = false;
	// Off while a state must keep the facing.
	public bool canSetDirection = true;
	public bool canAttacked = true;
	// Set by the Invincible buff: no damage, no HP change, no new buff.
	[NonSerialized]
	public bool playerGod = false;
	// An enemy blocked the attack: the root motion does not push forward.
	[NonSerialized]
	public bool attackBlock = false;
	// Root motion of the playing animation, per frame.
	[NonSerialized]
	public Vector3 moveOffset = Vector3.zero;
	// Time of the last hit on an enemy; the combo count ends GetComboLastTime() seconds after it.
	[NonSerialized]
	public float comboStartTime = 0f;

	#region hero switch
	// Cool-down after switching to each hero.
	public float changeCDHun = 20f;
	public float changeCDShang = 20f;
	// How each hero enters on a switch; the FSM reads it as "AppearanceType".
	public AppearanceType hunAppearanceType = AppearanceType.Blow;
	public AppearanceType shangAppearanceType = AppearanceType.Blow;
	// The attack boxes of each hero's entrance.
	public AttackProperty[] hunChangeIn = new AttackProperty[0];
	public AttackProperty[] shangChangeIn = new AttackProperty[0];
	#endregion

	#region Hun
	// Time since the last ghost step; quick ones in a row count toward ghoststepMaxCount.
	public SkillCD ghoststepCD = new SkillCD { skillName = "ghoststep", cooldown = 0.2f };
	// The long cool-down once the count is used up (cooldown + addCooldown).
	public SkillCD ghoststep2CD = new SkillCD { skillName = "ghoststep2", cooldown = 3f };
	public int ghoststepMaxCount = 2;
	// The count at rank S; -1 for no limit.
	public int ghoststepMaxCountEX = 2;
	[NonSerialized]
	public int ghoststepcount = 0;
	// Killing force cost factor of the YingSha skills at rank S.
	public float hunYinShaSp = 1f;
	// Damage factor of Hun's hits on leaders, elites and bosses.
	public float hunHuanShaModifier = 1f;
	// Trinket flags the logic FSM reads.
	[NonSerialized]
	public bool hunGhostStepIncrease = false;
	[NonSerialized]
	public bool hunShunShaGod = false;
	[NonSerialized]
	public bool hunHeavyBaTi = false;
	[NonSerialized]
	public bool yushaBaTi = false;
	[NonSerialized]
	public bool shunshaBaTi = false;
	#endregion

	#region Shang
	// Cool-down of the light sword summoned by a tap of the special button.
	public SkillCD spLightSwordCD = new SkillCD { skillName = "spLightSword", cooldown = 1f };
	#endregion

	private Transform activePlatform;
	private Vector3 activeLocalPlatformPoint;
	private Vector3 activeGlobalPlatformPoint;
	private Vector3 lastPlatformVelocity;
	private Vector3 lastPosition;

	private bool falling = false;
	// The floor1 platform dropped through, until the player has left it.
	private GameObject jumpDownGround;

	#region MONO_BEHAVIOUR
	void Awake()
	{
		controller = GetComponent<CharacterController>();
		moveHelper = GetComponentInChildren<MoveHelper>();

		HunStatus[] hunStatuses = GetComponentsInChildren<HunStatus>(true);
		if (hunStatuses.Length > 0)
		{
			hunStatus = hunStatuses[0];
		}
		ShangStatus[] shangStatuses = GetComponentsInChildren<ShangStatus>(true);
		if (shangStatuses.Length > 0)
		{
			shangStatus = shangStatuses[0];
		}

		foreach (PlayMakerFSM fsm in GetComponents<PlayMakerFSM>())
		{
			if (fsm.FsmName == "LogicFSMHun")
			{
				behaviorLogicHun = fsm;
			}
			else if (fsm.FsmName == "LogicFSMShang")
			{
				behaviorLogicShang = fsm;
			}
		}

		// Single mode starts with the hero the level data chose; SpawnPoints sets both objects of
		// the two-player modes right after they are made.
		curPlayer = DataManager.Instance.player.curPlayer;
		behaviorLogic = curPlayer == CurPlayer.Hun ? behaviorLogicHun : behaviorLogicShang;
		changeCD = curPlayer == CurPlayer.Hun ? changeCDHun : changeCDShang;

		// The facing the player had when leaving the last scene.
		movement.direction = DataManager.Instance.player.direction;
	}

	void OnEnable()
	{
		EventManager.Instance.RegisterEvent(EventDefine.UseNirvana, Nirvana);
	}

	void OnDisable()
	{
		EventManager.Instance.UnregisterEvent(EventDefine.UseNirvana, Nirvana);
	}

	void Start()
	{
		spawnPointID = DataManager.Instance.player.spawnpointid;
		Spawn();

		ghoststepCD.reset();
		ghoststep2CD.reset();
		spLightSwordCD.reset();

		lastPosition = transform.position;
	}

	void Update()
	{
		ghoststepCD.update();
		ghoststep2CD.addupdate();
		spLightSwordCD.update();

		UpdateCombo();

		canControl = behaviorLogic.FsmVariables.GetFsmBool("CanControl").Value;
		behaviorLogic.FsmVariables.GetFsmBool("IsGround").Value = moveHelper.isGround;

		if (canControl && InputManager.Instance.GetChangeButtonDown(thisPlayer) && CanChangePlayer())
		{
			ChangePlayer();
		}

		if (canControl && InputManager.Instance.GetJumpButtonDown(thisPlayer))
		{
			jump.lastButtonTime = Time.time;
		}

		UpdateSmoothedMovementDirection();
		ApplyGravity();
		ApplyJumping();
		UpdateMove();
		UpdateGroundState();

		transform.localRotation = movement.direction.x > 0.0f ? Quaternion.identity : Quaternion.Euler(0.0f, 180.0f, 0.0f);
	}
	#endregion

	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// Standing on something makes it the platform that carries the player.
		if (hit.moveDirection.y < -0.9f && hit.normal.y > 0.5f)
		{
			activePlatform = hit.collider.transform;
		}

		ControllerHitObject = hit.gameObject;
	}

	/// <summary>
	/// Walking: the horizontal input sets the facing and, on the ground, the speed; in the air it
	/// only pushes a little.
	/// </summary>
	void UpdateSmoothedMovementDirection()
	{
		float h = InputManager.Instance.GetHorizontal(thisPlayer);
		if (!canControl)
		{
			h = 0.0f;
		}

		movement.isMoving = Mathf.Abs(h) > 0.1f;

		if (movement.isMoving && canSetDirection)
		{
			movement.direction = new Vector3(Mathf.Sign(h), 0.0f, 0.0f);
		}

		if (controller.isGrounded)
		{
			float targetSpeed = Mathf.Min(Mathf.Abs(h), 1.0f) * movement.walkSpeed;
			movement.speed = Mathf.Lerp(movement.speed, targetSpeed, movement.speedSmoothing * Time.deltaTime);
			movement.hangTime = 0.0f;
		}
		else
		{
			movement.hangTime += Time.deltaTime;
			if (movement.isMoving)
			{
				movement.inAirVelocity += new Vector3(Mathf.Sign(h), 0.0f, 0.0f) * Time.deltaTime * movement.inAirControlAcceleration;
			}
		}
	}

	void ApplyGravity()
	{
		bool jumpButton = canControl && InputManager.Instance.GetJumpButton(thisPlayer);

		if (jump.jumping && !jump.reachedApex && movement.verticalSpeed <= 0.0f)
		{
			jump.reachedApex = true;
		}

		// Holding the jump button keeps rising without gravity up to the hero's extra height.
		float extraHeight = curPlayer == CurPlayer.Hun ? jump.hunExtraHeight : jump.extraHeight;
		bool extraPowerJump = jump.jumping && movement.verticalSpeed > 0.0f && jumpButton
			&& transform.position.y < jump.lastStartHeight + extraHeight
			&& (movement.collisionFlags & CollisionFlags.Above) == 0;
		if (extraPowerJump)
		{
			return;
		}

		if (controller.isGrounded)
		{
			movement.verticalSpeed = -movement.gravity * Time.deltaTime;
		}
		else
		{
			movement.verticalSpeed -= movement.gravity * Time.deltaTime;
		}

		movement.verticalSpeed = Mathf.Max(movement.verticalSpeed, -movement.maxFallSpeed);
	}

	/// <summary>
	/// A jump press counts for jump.timeout seconds, so a press just before landing still jumps.
	/// Down and jump on a floor1 platform drops through it instead.
	/// </summary>
	void ApplyJumping()
	{
		if (jump.lastTime + jump.repeatTime > Time.time)
		{
			return;
		}

		if (!jump.enabled || Time.time >= jump.lastButtonTime + jump.timeout)
		{
			return;
		}

		if (controller.isGrounded)
		{
			if (moveHelper.canJumpDown && InputManager.Instance.GetVertical(thisPlayer) < -0.5f)
			{
				jumpDownGround = moveHelper.stayGround;
				jump.lastButtonTime = -10.0f;
				return;
			}

			movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.height);
			movement.inAirVelocity = lastPlatformVelocity;
			DidJump();
			behaviorLogic.SendEvent("Jump");
		}
		else if (!jump.doubleJumping && (curPlayer == CurPlayer.Hun ? jump.doubleJumpHunEnabled : jump.doubleJumpEnabled))
		{
			// The press stays recorded: Shang_attack dashes on a double jump pressed within the
			// timeout.
			float pressTime = jump.lastButtonTime;
			movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.doubleJumpHeight);
			DidJump();
			jump.lastButtonTime = pressTime;
			jump.doubleJumping = true;
			jump.jumpdoubleflag = true;
			behaviorLogic.SendEvent("DoubleJump");
		}
	}

	float CalculateJumpVerticalSpeed(float targetJumpHeight)
	{
		return Mathf.Sqrt(2.0f * targetJumpHeight * movement.gravity);
	}

	void DidJump()
	{
		jump.jumping = true;
		jump.reachedApex = false;
		jump.lastTime = Time.time;
		jump.lastStartHeight = transform.position.y;
		jump.lastButtonTime = -10.0f;
		falling = false;
	}

	/// <summary>
	/// Platform carry first, then the frame's move with the root motion, then the platform anchor
	/// for the next frame.
	/// </summary>
	void UpdateMove()
	{
		if (activePlatform != null)
		{
			Vector3 newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
			Vector3 moveDistance = newGlobalPlatformPoint - activeGlobalPlatformPoint;
			if (moveDistance != Vector3.zero)
			{
				controller.Move(moveDistance);
			}
			lastPlatformVelocity = moveDistance / Time.deltaTime;
		}
		else
		{
			lastPlatformVelocity = Vector3.zero;
		}
		activePlatform = null;

		lastPosition = transform.position;

		Vector3 velocity = movement.direction * movement.speed + new Vector3(0.0f, movement.verticalSpeed, 0.0f) + movement.inAirVelocity;
		velocity *= Time.deltaTime;

		Vector3 offset = moveOffset;
		if (attackBlock)
		{
			offset.x = 0.0f;
		}
		velocity += offset;

		// floor1 platforms let the player through from below, and from above after down and jump.
		if (jumpDownGround != null && moveHelper.stayGround != jumpDownGround)
		{
			jumpDownGround = null;
		}
		SetCollision("floor1", movement.verticalSpeed > 0.0f || jumpDownGround != null);

		movement.collisionFlags = controller.Move(velocity);

		movement.velocity = (transform.position - lastPosition) / Time.deltaTime;

		if (activePlatform != null)
		{
			activeGlobalPlatformPoint = transform.position;
			activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
		}

		// A head bump ends the rise.
		if ((movement.collisionFlags & CollisionFlags.Above) != 0 && movement.verticalSpeed > 0.0f)
		{
			movement.verticalSpeed = 0.0f;
		}
	}

	/// <summary>
	/// Tells the FSM about running, stopping, leaving the ground and landing.
	/// </summary>
	void UpdateGroundState()
	{
		if (controller.isGrounded)
		{
			movement.inAirVelocity = Vector3.zero;
			if (jump.jumping || falling)
			{
				jump.jumping = false;
				jump.doubleJumping = false;
				jump.jumpdoubleflag = false;
				falling = false;
				behaviorLogic.SendEvent("Land");
			}
			else if (canControl)
			{
				behaviorLogic.SendEvent(movement.isMoving ? "Run" : "RunStop");
			}
		}
		else if (!jump.jumping && !falling && movement.hangTime > 0.1f)
		{
			// Walked off an edge: a fall without a jump.
			falling = true;
			behaviorLogic.SendEvent("Fall");
		}
	}

	void SetCollision(string tag, bool ignore)
	{
		foreach (GameObject ground in GameObject.FindGameObjectsWithTag(tag))
		{
			if (ground.GetComponent<Collider>() && ground != gameObject && ground.collider.enabled)
			{
				Physics.IgnoreCollision(controller, ground.collider, ignore);
			}
		}
	}

	void UpdateCombo()
	{
		// Only the first player's object is told of hits (Enemy.Attacked).
		if (DataManager.Instance.player.playerObject == gameObject
			&& DataManager.Instance.player.comboNum > 0
			&& Time.time - comboStartTime > DataManager.Instance.player.GetComboLastTime())
		{
			DataManager.Instance.player.SetComboNum(0);
		}
	}

	/// <summary>
	/// Only in Single mode on levels both heroes play, once the cool-down has passed, and never to
	/// a dead hero.
	/// </summary>
	bool CanChangePlayer()
	{
		if (GameMain.Instance.gameMode != GameMode.Single
			|| LevelManager.Instance.levelData.GetCurLevel().actPlayer != ActPlayer.Both)
		{
			return false;
		}
		if (changeStartTime != 0 && Time.time - changeStartTime <= changeCD)
		{
			return false;
		}
		CurPlayer other = curPlayer == CurPlayer.Hun ? CurPlayer.Shang : CurPlayer.Hun;
		return DataManager.Instance.player.GetStatus(other) != PlayerStatus.Die;
	}

	/// <summary>
	/// Hands control to the other hero: the leaving hero's FSM gets "ChangeOut", the coming one's
	/// "ChangeIn" with its appearance type, and ChangePlayer is posted with this object as sender.
	/// </summary>
	void ChangePlayer()
	{
		PlayMakerFSM outLogic = behaviorLogic;

		curPlayer = curPlayer == CurPlayer.Hun ? CurPlayer.Shang : CurPlayer.Hun;
		DataManager.Instance.player.curPlayer = curPlayer;
		behaviorLogic = curPlayer == CurPlayer.Hun ? behaviorLogicHun : behaviorLogicShang;

		changeCD = curPlayer == CurPlayer.Hun ? changeCDHun : changeCDShang;
		changeStartTime = Time.time;

		AppearanceType appearance = curPlayer == CurPlayer.Hun ? hunAppearanceType : shangAppearanceType;
		behaviorLogic.FsmVariables.GetFsmInt("AppearanceType").Value = (int)appearance;

		outLogic.SendEvent("ChangeOut");
		behaviorLogic.SendEvent("ChangeIn");

		EventManager.Instance.PostEvent(EventDefine.ChangePlayer, gameObject);
	}

	/// <summary>
	/// The die window spent a revive item: the heroes get up where they fell, with full HP.
	/// </summary>
	void Nirvana(EventDefine eventID, object sender, System.EventArgs e)
	{
		if (thisPlayer != ThisPlayer.player1)
		{
			return;
		}
		DataManager.Instance.ResetPlayer();
		behaviorLogic.SendEvent("Respawn");
	}

	public Vector3 GetVelocity()
	{
		return movement.velocity;
	}

	/// <summary>
	/// Stops every motion at once, as when hit: walking, falling, jumping and root motion.
	/// </summary>
	public void StopAllMove()
	{
		movement.speed = 0.0f;
		movement.verticalSpeed = 0.0f;
		movement.inAirVelocity = Vector3.zero;
		moveOffset = Vector3.zero;
		jump.jumping = false;
		jump.doubleJumping = false;
		jump.lastButtonTime = -10.0f;
	}

	[Serializable]
	public class PlatformerControllerMovement
	{
		public float walkSpeed = 6.0f;
		public float inAirControlAcceleration = 1.0f;
		public float gravity = 60.0f;
		public float maxFallSpeed = 20.0f;
		public float speedSmoothing = 10.0f;

		[NonSerialized]
		public Vector3 direction = new Vector3(1.0f, 0.0f, 0.0f);
		[NonSerialized]
		public float verticalSpeed = 0.0f;
		[NonSerialized]
		public float speed = 0.0f;
		[NonSerialized]
		public bool isMoving = false;
		[NonSerialized]
		public CollisionFlags collisionFlags;
		[NonSerialized]
		public Vector3 velocity = Vector3.zero;
		[NonSerialized]
		public Vector3 inAirVelocity = Vector3.zero;
		[NonSerialized]
		public float hangTime = 0.0f;
	}

	[Serializable]
	public class PlatformerControllerJumping
	{
		public bool enabled = true;
		public float height = 2.0f;
		// Extra height while the button is held: Shang's, Hun's.
		public float extraHeight = 1.0f;
		public float hunExtraHeight = 1.0f;
		public float doubleJumpHeight = 2.0f;
		// Double jump: Shang's, Hun's (given by a trinket).
		public bool doubleJumpEnabled = true;
		public bool doubleJumpHunEnabled = false;

		[NonSerialized]
		public float repeatTime = 0.05f;
		[NonSerialized]
		public float timeout = 0.15f;
		[NonSerialized]
		public bool jumping = false;
		[NonSerialized]
		public bool doubleJumping = false;
		// Set on a double jump, until landing or until Shang_attack takes it.
		[NonSerialized]
		public bool jumpdoubleflag = false;
		[NonSerialized]
		public bool reachedApex = false;
		[NonSerialized]
		public float lastButtonTime = -10.0f;
		[NonSerialized]
		public float lastTime = -1.0f;
		[NonSerialized]
		public float lastStartHeight = 0.0f;
	}
}
