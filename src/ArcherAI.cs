/*
 * Archer enemy AI built on EnemyAI. Each Update runs the base update and stops if the archer is
 * dead; otherwise it runs the edge, range and choice checks, and then DoAction turns the current
 * mind-FSM state into an action. ActionChose sends choice events to the mind FSM, while DoAction
 * issues common actions or calls Action_Archer, which fires logic-FSM events. Shots store their
 * aim angle, facing and vertical offset in initShot. Shoot later spawns arrow prefabs according to
 * the shotflag set through SetType, and SetArrow configures each arrow from the stored values.
 */
using UnityEngine;
using System;

public class ArcherAI : EnemyAI
    ,Shooter
{
	public GameObject ArrowShot;
	public GameObject ArrowRapidShot;
	public GameObject ArrowScatteringShot;

	public enum ArcherAction
	{
		NormalShot,
		RapidShot,
		ScatteringShot,
		MoveFront,
		MoveBack,
	}

	public GameObject moveHelperObject_front;
	public GameObject moveHelperObject_back;

	private EnemyMoveHelper moveHelper_front;
	private EnemyMoveHelper moveHelper_back;

	protected float arrowAttackAngle;
	protected Vector3 arrowAttackDirection;
	protected float currentY;
	protected bool shot;
	/// <summary>
	/// Arrow pattern used by Shoot: 1 normal, 2 rapid, 3 three-way scatter, 4 fixed 45-degree shot;
	/// the -1 set in Start, or any other value, spawns nothing.
	/// </summary>
	protected int shotflag;

	void Start () 
	{
		shotflag =-1;
		shot = true;

		moveHelper_front = moveHelperObject_front.GetComponent<EnemyMoveHelper>();
		moveHelper_back = moveHelperObject_back.GetComponent<EnemyMoveHelper>();

		base.Start ();
		CommonArcherDifficultSetting ();
	}

	void Update () 
	{
		base.Update();
		if (DeadCheck()) {
			return;
		}
		StopRunToAttack (range3, rangeAttackAngle / 2f);
		EdgeCheck ();
		CommonRangeCheck ();
		ActionChose ();
		DoAction ();
	}

	protected void EdgeCheck()
	{
		// In any of these four movement states, a front helper that reports it cannot move or has
		// hit a dead end makes the archer stand, passing Free as its event.
		if (logicFSM.ActiveStateName == "ground run" || logicFSM.ActiveStateName == "free run" || logicFSM.ActiveStateName == "move" || logicFSM.ActiveStateName == "move free") {
			if (!moveHelper_front.canMove || moveHelper_front.deadend) {
				Action_Common(BasicAIAction.Stand,true,false,"Free",false,"Free",null,null);
			}
		}
	}

	private void ActionChose()
	{
		// In range 3 only Option 1 or Wait is sent; Option 1 needs dis within range2 and |angle|
		// under half of rangeAttackAngle. In range 4 or 5, Option 2 takes priority when dis is
		// within range3 and |angle| is under meleeAttackAngle. Any other mind state sends nothing.
		if (mindFSM.ActiveStateName == "range 3") {
			if (dis <= range2 && Mathf.Abs (angle) < rangeAttackAngle / 2f) {
				MindFSMEvent ("Option 1");
			} else {
				MindFSMEvent ("Wait");
			}
		} else if (mindFSM.ActiveStateName == "range 4" || mindFSM.ActiveStateName == "range 5") {
			if (dis <= range3 && Mathf.Abs (angle) < meleeAttackAngle) {
				MindFSMEvent ("Option 2");
			} else if (Mathf.Abs (angle) < rangeAttackAngle / 2f) {
				MindFSMEvent ("Option 1");
			} else {
				MindFSMEvent ("Wait");
			}
		}
	}

	private void DoAction()
	{
		string state = mindFSM.ActiveStateName.Trim();
		#region 接近遠距離近戰
		// Handled before DoCommonActions and always returns, so run close never reaches the common
		// actions.
		if (state.Equals("run close")) {
			if (moveHelper_front.canMove && !moveHelper_front.deadend) {
				Action_Common(BasicAIAction.Run, true, false, "Action", false, "Free", null, null);
			} else {
				MindFSMEvent ("Wait");
			}
			return;
		}
		#endregion

		if (DoCommonActions ()) 
			return;
		#region 一般攻擊
		if (state.Equals ("knock")) {
			Action_Common (BasicAIAction.MeleeAttack, true,true, "Action", false, "Wait",null ,GetSkill("attack"));
		} 
		#endregion
		#region 其他攻擊(可變化成其他行為)
		else if (state.Equals ("sa attack")) {
			Action_Common (BasicAIAction.MeleeAttackSA, true,true, "Action", true, "Wait", "Attacked",GetSkill("sa attack"));
		}
		#endregion
		#region 射箭
		else if (state.Equals("shot")) {
			Action_Archer (ArcherAction.NormalShot, true,false, "Action", false, "Wait", null, GetSkill ("shot"));
		} else if (state.Equals("rapid shot")) {
			Action_Archer (ArcherAction.RapidShot, true,false, "Action", false, "NextStep", null, GetSkill ("rapidshot"));
		} else if (state.Equals("scattering")) {
			Action_Archer (ArcherAction.ScatteringShot, true,false, "Action", false, "NextStep", null, GetSkill ("scattering"));
		} else if (state.Equals("move front")) {
			// Prefers moving forward, falls back to moving back, and stands with NextStep when
			// both helpers are blocked; move back below checks them in the reverse order.
			if (moveHelper_front.canMove && !moveHelper_front.deadend) {
				Action_Archer (ArcherAction.MoveFront, true, false, "Action", false, "Wait",null ,GetSkill("move"));
			} else if (moveHelper_back.canMove && !moveHelper_back.deadend) {
				Action_Archer (ArcherAction.MoveBack, true, false, "Action", false, "Wait", null , GetSkill("move"));
			} else {
				Action_Common (BasicAIAction.Stand, true, false, "NextStep", false, "Free", null, null);
			}
		} else if (state.Equals("move back")) {
			if (moveHelper_back.canMove && !moveHelper_back.deadend) {
				Action_Archer (ArcherAction.MoveBack, true, false, "Action", false, "Wait", null , GetSkill("move"));
			} else if (moveHelper_front.canMove && !moveHelper_front.deadend) {
				Action_Archer (ArcherAction.MoveFront, true, false, "Action", false, "Wait", null , GetSkill("move"));
			} else {
				Action_Common (BasicAIAction.Stand, true, false, "NextStep", false, "Free", null, null);
			}
		} 
		#endregion
	}

	public bool Action_Archer(ArcherAction action,bool turnToPlayer,bool forceTurn,string successEvent,bool modeAction,string freeFailedEvent, string modeFailedEvent, SkillCD cd)
	{
		bool re = false;
		// A failed pre-process returns false before any FSM event fires and before the follow-up
		// step runs.
		if (!ActionPreProcess (turnToPlayer,forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent))
			return false;
		switch (action) {
		case ArcherAction.NormalShot:
			// Shots need atkable and the ground space, while the moves below need only ground;
			// otherwise re stays false.
			if (atkable && space.Equals ("ground")) {
				initShot ();
				LogicFSMEvent ("Atk_Shot");
				re = true;
			}
			break;
		case ArcherAction.RapidShot:
			if (atkable && space.Equals ("ground")) {
				initShot ();
				LogicFSMEvent ("Atk_3Shoot");
				re = true;
			}
			break;
		case ArcherAction.ScatteringShot:
			if (atkable && space.Equals ("ground")) {
				initShot ();
				LogicFSMEvent ("Atk_Scattering");
				re = true;
			}
			break;
		case ArcherAction.MoveFront:
			if (space.Equals ("ground")) {
				LogicFSMEvent ("MoveFront");
				re = true;
			}
			break;
		case ArcherAction.MoveBack:
			if (space.Equals ("ground")) {
				LogicFSMEvent ("MoveBack");
				re = true;
			}
			break;
		}
		// Runs with the outcome whether or not an event fired, and receives the same event names
		// as the pre-process.
		ActionFollowProcess (re , cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);
		return re;
	}

	public override bool Defence(AttackProperty attpropety)
	{
		return CommonDefence (attpropety);
	}

	public void SetType(int type)
	{
		shotflag = type;
	}

	public void Shoot()
	{
		if (shotflag == 1) {
			GameObject tem = CreateGameObject (ArrowShot, transform.position, new Quaternion ());
			SetArrow (tem, 0f);
		}
		else if (shotflag == 2) {
			GameObject tem = CreateGameObject (ArrowRapidShot, transform.position, new Quaternion ());
			SetArrow (tem, 0f);
		} else if (shotflag == 3) {
			GameObject tem1 = CreateGameObject (ArrowScatteringShot, transform.position, new Quaternion ());
			GameObject tem2 = CreateGameObject (ArrowScatteringShot, transform.position, new Quaternion ());
			GameObject tem3 = CreateGameObject (ArrowScatteringShot, transform.position, new Quaternion ());
			// Scatter spreads three arrows at +10, 0 and -10 degrees around the stored angle.
			SetArrow (tem1,10f);
			SetArrow (tem2,0f);
			SetArrow (tem3,-10f);
		}else if (shotflag == 4) {
			GameObject tem = CreateGameObject (ArrowShot, transform.position, new Quaternion ());
			// Ignores the values stored by initShot: it uses a fixed 45 degrees, sets currentY to
			// -1 so SetArrow takes its negative branch, and uses the current facing.
			currentY = -1;
			arrowAttackAngle = 45f;
			arrowAttackDirection = enemyController.movement.direction;
			SetArrow (tem, 0f);
		}
	}

	protected void initShot()
	{
		shot = false;
		arrowAttackAngle = angle;
		arrowAttackDirection = enemyController.movement.direction;
		currentY = y;
		// GroundAtkType becomes 2 when |angle| is inside a sixth of rangeAttackAngle; with 60 that
		// means under 10. Otherwise a negative y gives 1 and a positive y gives 3, and a y of
		// exactly 0 leaves the value unchanged.
		if (Mathf.Abs (angle) < rangeAttackAngle / 6f) {
			logicFSM.FsmVariables.GetFsmInt ("GroundAtkType").Value = 2;
		} else if (y < 0) {
			logicFSM.FsmVariables.GetFsmInt ("GroundAtkType").Value = 1;
		} else if (y > 0) {
			logicFSM.FsmVariables.GetFsmInt ("GroundAtkType").Value = 3;
		}
	}

	protected void SetArrow(GameObject arrow,float angleOffset)
	{
		arrow.GetComponentInChildren<Arrow> ().direction = arrowAttackDirection;
		// The arrow angle is the magnitude of the stored angle plus the offset, so only the
		// direction carries left or right.
		arrow.GetComponentInChildren<Arrow> ().angle = Mathf.Abs (arrowAttackAngle) + angleOffset;
		arrow.GetComponentInChildren<AttackProperty> ().father = gameObject;
		// Picks the ArrowInit variant from facing and currentY: x < 0 with y < 0 gives 1, x < 0
		// otherwise gives 3, x >= 0 with y < 0 gives 2, and the remaining case gives 4; a currentY
		// of 0 counts as non-negative.
		if (arrowAttackDirection.x < 0) {
			if (currentY < 0) {
				arrow.GetComponentInChildren<Arrow> ().ArrowInit (1);
			} else {
				arrow.GetComponentInChildren<Arrow> ().ArrowInit (3);
			}
		} else {
			if (currentY < 0) {
				arrow.GetComponentInChildren<Arrow> ().ArrowInit (2);
			} else {
				arrow.GetComponentInChildren<Arrow> ().ArrowInit (4);
			}
		}

	}
}
