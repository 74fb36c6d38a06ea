/*
 * Runs a flying archer enemy on top of EnemyAI. Each Update follows a fixed order: the base
 * update, a death check, stopping a run once in range, a stand when movement hits a dead end or
 * leaves the height band, mind FSM range decisions, and then DoAction, which turns the mind FSM
 * state into a logic FSM event. Action_FlyingArcher wraps each event between ActionPreProcess and
 * ActionFollowProcess with a skill cooldown. Shots happen in two steps: initShot takes a snapshot
 * of the aim when an attack starts, and Shoot later spawns arrows from that snapshot in the
 * pattern chosen through SetType.
 */
using HutongGames.PlayMaker;
using UnityEngine;

public class FlyingArcherAI : EnemyAI, Shooter {
	public enum FlyingArcherAction {
		NormalShot,
		RapidShot,
		ScatteringShot,
		MoveFront,
		MoveBack,
		Stand,
		SA_Attack
	}
	
	public GameObject ArrowShot;
	public GameObject ArrowRapidShot;
	public GameObject ArrowScatteringShot;
	/// <summary>
	/// initShot fills in this aim snapshot, and SetArrow reads it later, so arrows use the angle,
	/// facing and height from the moment the attack began.
	/// </summary>
	protected float arrowAttackAngle;
	protected Vector3 arrowAttackDirection;
	protected float currentY;
	protected bool shot;
	/// <summary>
	/// Selects the pattern Shoot spawns: 1 normal, 2 rapid, 3 three-way scatter. Start sets it to
	/// -1, which matches none, so Shoot spawns nothing until SetType is called.
	/// </summary>
	protected int shotflag;

	public GameObject moveHelperObject_front;
	public GameObject moveHelperObject_back;
	private EnemyMoveHelper moveHelper_front;
	private EnemyMoveHelper moveHelper_back;

	/// <summary>
	/// Band for the absolute vertical offset y. EdgeCheck stops movement outside it, and
	/// CalFlyDegree steers back into it.
	/// </summary>
	public float maxDistance;
	public float minDistance;
	public float maxDegree;
	
	// Use this for initialization
	protected void Start () {
		shotflag = -1;
		shot = true;
		moveHelper_front = moveHelperObject_front.GetComponent<EnemyMoveHelper>();
		moveHelper_back = moveHelperObject_back.GetComponent<EnemyMoveHelper>();
		base.Start();
		CommonArcherDifficultSetting();
	}
	
	// Update is called once per frame
	protected void Update () {
		base.Update();
		if (DeadCheck())
			return;
		StopRunToAttack(range3, rangeAttackAngle / 2);
		EdgeCheck();
		CommonRangeCheck();
		ActionChose();
		DoAction();
	}
	
	protected void EdgeCheck() {
		// Applies only while moving. A dead end ahead, or a height outside the band, turns the
		// movement into a stand. Both checks can fire in the same frame.
		if (logicFSM.ActiveStateName == "ground run" || logicFSM.ActiveStateName == "free run" || logicFSM.ActiveStateName == "move"
		    || logicFSM.ActiveStateName == "move free") {
			if (moveHelper_front.deadend) {
				Action_Common(BasicAIAction.Stand, true, false, "Free", false, "Free", null, null);
			}
			//Height check
			if (Mathf.Abs(y) > maxDistance || Mathf.Abs(y) < minDistance) {
				Action_Common(BasicAIAction.Stand, true, false, "Free", false, "Free", null, null);
			}
		}
	}
	
	private void ActionChose() {
		// In range 3 the target must also be within range2 before the archer shoots. In ranges 4
		// and 5 only the angle matters. Other mind states are left alone.
		if (mindFSM.ActiveStateName == "range 3") {
			if (dis <= range2 && Mathf.Abs(angle) < rangeAttackAngle / 2) {
				MindFSMEvent("Option 1");
			} else {
				MindFSMEvent("Wait");
			}
		} else if (mindFSM.ActiveStateName == "range 4" || mindFSM.ActiveStateName == "range 5") {
			if (Mathf.Abs(angle) < rangeAttackAngle / 2) {
				MindFSMEvent("Option 1");
			} else {
				MindFSMEvent("Wait");
			}
		}
	}

	private void DoAction() {
		string mindFSMState = mindFSM.ActiveStateName.Trim();
		// run close returns before DoCommonActions, so the common actions never run in that state.
		if (mindFSMState.Equals("run close")) {
			if (!moveHelper_front.deadend) {
				Action_Common(BasicAIAction.Run, true, false, "Action", false, "Free", null, null);
			} else {
				MindFSMEvent("Wait");
			}
			return;
		} else if (mindFSMState.Equals("stand")) {
			Action_FlyingArcher(FlyingArcherAction.Stand, true, false, "NextStep", false, "Free", null, null);
		}
		if (DoCommonActions())
			return;
		if (mindFSMState.Equals("shot")) {
			Action_FlyingArcher(FlyingArcherAction.NormalShot, true, false, "Action", false, "Wait", null, GetSkill("shot"));
		} else if (mindFSMState.Equals("rapid shot")) {
			Action_FlyingArcher(FlyingArcherAction.RapidShot, true, false, "Action", false, "NextStep", null, GetSkill("specialshot"));
		} else if (mindFSMState.Equals("scattering")) {
			Action_FlyingArcher(FlyingArcherAction.ScatteringShot, true, false, "Action", false, "NextStep", null, GetSkill("specialshot"));
		} else if (mindFSMState.Equals("sa attack")) {
			Action_FlyingArcher(FlyingArcherAction.SA_Attack, true, true, "Action", true, "Wait", "Attacked", GetSkill("sa attack"));
		} else if (mindFSMState.Equals("move front") || mindFSMState.Equals("move close")) {
			if (!moveHelper_front.deadend) {
				Action_FlyingArcher(FlyingArcherAction.MoveFront, true, false, "Action", false, "Wait", null, GetSkill("move"));
			} else if (!moveHelper_back.deadend) {
				Action_FlyingArcher(FlyingArcherAction.MoveBack, true, false, "Action", false, "Wait", null, GetSkill("move"));
			} else {
				Action_Common(BasicAIAction.Stand, true, false, "NextStep", false, "Free", null, null);
			}
		} else if (mindFSMState.Equals("move back")) {
			if (!moveHelper_back.deadend) {
				Action_FlyingArcher(FlyingArcherAction.MoveBack, true, false, "Action", false, "Wait", null, GetSkill("move"));
			} else if (!moveHelper_front.deadend) {
				Action_FlyingArcher(FlyingArcherAction.MoveFront, true, false, "Action", false, "Wait", null, GetSkill("move"));
			} else {
				Action_Common(BasicAIAction.Stand, true, false, "NextStep", false, "Free", null, null);
			}
		}
	}
	
	/// <summary>
	/// Returns false straight away, without ActionFollowProcess, when ActionPreProcess rejects the
	/// action. Otherwise actionDetermined records whether an FSM event was sent. Stand needs
	/// moveable and the shots need atkable, while SA_Attack and both moves always send their event.
	/// </summary>
	public bool Action_FlyingArcher(FlyingArcherAction action, bool turnToPlayer, bool forceTurn, string successEvent,
	                                bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd) {
		bool actionDetermined = false;
		if (!ActionPreProcess(turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent)) {
			return false;
		}
		switch (action) {
		case FlyingArcherAction.Stand:
			if (moveable) {
				LogicFSMEvent("Stand");
				actionDetermined = true;
			}
			break;
		case FlyingArcherAction.NormalShot:
			//Shot
			if (atkable) {
				initShot();
				LogicFSMEvent("Atk_Shot");
				actionDetermined = true;
			}
			break;
		case FlyingArcherAction.SA_Attack:
			initShot();
			LogicFSMEvent("SA_Attack");
			actionDetermined = true;
			break;
		case FlyingArcherAction.RapidShot:
			if (atkable) {
				initShot();
				LogicFSMEvent("Atk_3Shoot");
				actionDetermined = true;
			}
			break;
		case FlyingArcherAction.ScatteringShot:
			if (atkable) {
				initShot();
				LogicFSMEvent("Atk_Scattering");
				actionDetermined = true;
			}
			break;
		case FlyingArcherAction.MoveFront:
			CalFlyDegree();
			LogicFSMEvent("MoveFront");
			actionDetermined = true;
			break;
		case FlyingArcherAction.MoveBack:
			CalFlyDegree();
			LogicFSMEvent("MoveBack");
			actionDetermined = true;
			break;
		}
		ActionFollowProcess(actionDetermined, cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);
		return actionDetermined;
	}
	
	/// <summary>
	/// Picks a random fly angle between maxDegree and -maxDegree, and closes one side when the
	/// height is out of band. Example: maxDegree 30, y = 5, maxDistance 4: possibleRight becomes 0,
	/// so the draw lies between 0 and -30. The int casts drop any fraction of maxDegree.
	/// </summary>
	private void CalFlyDegree() {
		float possibleRight = maxDegree;
		float possibleLeft = -maxDegree;
		if (y >= 0) {
			if (y > maxDistance) {
				possibleRight = 0;
			} else if (y < minDistance) {
				possibleLeft = 0;
			}
		} else {
			if (Mathf.Abs(y) > maxDistance) {
				possibleLeft = 0;
			} else if (Mathf.Abs(y) < minDistance) {
				possibleRight = 0;
			}
		}
		float floatDegree = AIUtil.GetRandomInt((int)possibleRight, (int)possibleLeft);
		// Handed to the logic FSM through its FloatDegree variable; both move cases call this
		// before they send their event.
		logicFSM.FsmVariables.GetFsmFloat("FloatDegree").Value = floatDegree;
	}

	public override bool Defence(AttackProperty attpropety) {
		return CommonDefence(attpropety);
	}
			
	public void SetType(int type) {
		shotflag = type;
	}

	/// <summary>
	/// For a scatter with a snapshot angle of -20, SetArrow uses the absolute angle plus each
	/// offset, so the three arrows get 30, 20 and 10.
	/// </summary>
	public void Shoot() {
		//NormalShot
		if (shotflag == 1) {
			GameObject arrow = CreateGameObject(ArrowShot, transform.position, new Quaternion(0, 0, 0, 0));
			SetArrow(arrow, 0);
		//RapidShot
		} else if (shotflag == 2) {
			GameObject arrow = CreateGameObject(ArrowRapidShot, transform.position, new Quaternion(0, 0, 0, 0));
			SetArrow(arrow, 0);
		//Scattering
		} else if (shotflag == 3) {
			GameObject arrow1 = CreateGameObject(ArrowScatteringShot, transform.position, new Quaternion(0, 0, 0, 0));
			GameObject arrow2 = CreateGameObject(ArrowScatteringShot, transform.position, new Quaternion(0, 0, 0, 0));
			GameObject arrow3 = CreateGameObject(ArrowScatteringShot, transform.position, new Quaternion(0, 0, 0, 0));
			SetArrow(arrow1, 10);
			SetArrow(arrow2, 0);
			SetArrow(arrow3, -10);
		}
	}
	
	protected void initShot() {
		shot = false;
		arrowAttackAngle = angle;
		arrowAttackDirection = enemyController.movement.direction;
		currentY = y;
		// Example: rangeAttackAngle 60 gives a threshold of 10, so a near-level aim gets type 2.
		// Otherwise the sign of y picks 1 or 3. With y exactly 0 outside the threshold,
		// GroundAtkType keeps its previous value.
		if (Mathf.Abs(angle) < (rangeAttackAngle / 6)) {
			logicFSM.FsmVariables.GetFsmInt("GroundAtkType").Value = 2;
		} else if (y < 0) {
			logicFSM.FsmVariables.GetFsmInt("GroundAtkType").Value = 1;
		} else if (y > 0) {
			logicFSM.FsmVariables.GetFsmInt("GroundAtkType").Value = 3;
		}
	}
	
	protected void SetArrow(GameObject arrow, float angleOffset) {
		arrow.GetComponentInChildren<Arrow>().direction = arrowAttackDirection;
		// Only the size of the angle is passed; the facing and the height sign reach the arrow
		// through the ArrowInit variant below.
		arrow.GetComponentInChildren<Arrow>().angle = Mathf.Abs(arrowAttackAngle) + angleOffset;
		arrow.GetComponentInChildren<AttackProperty>().father = gameObject;
		// Facing x below 0 gives 1 when the target was below, otherwise 3. Any other facing gives
		// 2 or 4 the same way. A y of 0 counts as not below.
		if (arrowAttackDirection.x < 0) {
			if (currentY < 0) {
				arrow.GetComponentInChildren<Arrow>().ArrowInit(1);
			} else {
				arrow.GetComponentInChildren<Arrow>().ArrowInit(3);
			}
		} else {
			if (currentY < 0) {
				arrow.GetComponentInChildren<Arrow>().ArrowInit(2);
			} else {
				arrow.GetComponentInChildren<Arrow>().ArrowInit(4);
			}
		}
	}
}
