/*
 * Two boss controllers built on EnemyAI that also act as Shooter. SetType stores a shot kind, and
 * Shoot then starts that volley on a shot group component taken from groupObject in Start. Both
 * keep currentPhase at 1 and copy it into the "Phase" variable of their FSMs every frame. Band
 * selection goes through CommonRangeCheck, and DoAction maps mind FSM states to logic events
 * through Action_KidneyLord. The second class also retreats with two move helpers, falling back to
 * a forward dash or standing still.
 */
using System;
using UnityEngine;

public class KidneyLordAI_P1 : EnemyAI, Shooter {
	public GameObject groupObject;
	private KidneyShotGroup_P1 shotGroup;
	/// <summary>
	/// Shot kind set by SetType. It defaults to 0, which makes Shoot do nothing.
	/// </summary>
	protected int shotflag;
	public float p2life = 0.4f;

	private void Start() {
		base.Start();

		currentPhase = 1;

		logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
		mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;

		CommonBossDifficultSetting();

		// groupObject must carry a KidneyShotGroup_P1, or Shoot fails on a null shotGroup.
		shotGroup = groupObject.GetComponent<KidneyShotGroup_P1>();
	}

	private void OnEnable() {
		currentPhase = 1;

		if (logicFSM != null && mindFSM != null) {
			logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
			mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;

			CommonBossDifficultSetting();
		}
	}


	private void Update() {
		// HP is raised back to 100 at the start of every frame, before base.Update and DeadCheck
		// run.
		if (enemy.curHp < 100)
			enemy.curHp = 100;

		base.Update();

		logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
		mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;

		if (DeadCheck())
			return;

		CommonRangeCheck();
		ActionChose();
		DoAction();
	}

	/// <summary>
	/// Left empty, so CommonRangeCheck and the mind FSM alone decide the next state.
	/// </summary>
	private void ActionChose() {
	}

	private void DoAction() {
		string state = mindFSM.ActiveStateName.Trim();

		if (DoCommonActions())
			return;

		// The three shot states use no turning and no mode action. Each waits on its own cooldown.
		if (state.Equals("shot1")) {
			Action_KidneyLord(KidneyLoardAction.Shot1, false, false, "Action",
				false, "Wait", null, GetSkill("shot1"));
		} else if (state.Equals("shot2")) {
			Action_KidneyLord(KidneyLoardAction.Shot2, false, false, "Action",
				false, "Wait", null, GetSkill("shot2"));
		} else if (state.Equals("shot3")) {
			Action_KidneyLord(KidneyLoardAction.Shot3, false, false, "Action",
				false, "Wait", null, GetSkill("shot3"));
		}
	}

	public enum KidneyLoardAction {
		Shot1,
		Shot2,
		Shot3
	}

	public bool Action_KidneyLord(KidneyLoardAction action,
		bool turnToPlayer, bool forceTurn,
		string successEvent,
		bool modeAction, string freeFailedEvent,
		string modeFailedEvent,
		SkillCD cd) {
		bool success = false;

		if (!ActionPreProcess(turnToPlayer, forceTurn, cd,
			modeAction, freeFailedEvent, modeFailedEvent))
			return false;

		// Each shot fires only on the ground. Otherwise success stays false and
		// ActionFollowProcess gets the failure.
		switch (action) {
			case KidneyLoardAction.Shot1:
				if (space.Equals("ground")) {
					LogicFSMEvent("Shot");
					success = true;
				}
				break;
			case KidneyLoardAction.Shot2:
				if (space.Equals("ground")) {
					LogicFSMEvent("Shot2");
					success = true;
				}
				break;
			case KidneyLoardAction.Shot3:
				if (space.Equals("ground")) {
					LogicFSMEvent("Shot3");
					success = true;
				}
				break;
		}

		ActionFollowProcess(success, cd, successEvent,
			modeAction, freeFailedEvent, modeFailedEvent);

		return success;
	}

	public override bool Defence(AttackProperty attpropety) {
		if (CommonDefence(attpropety))
			return true;

		return false;
	}

	public void SetType(int type) {
		shotflag = type;
	}

	/// <summary>
	/// Only kinds 1 to 3 start a volley. Kinds 1 and 3 read the player's current x position, and
	/// kind 2 passes 0.
	/// </summary>
	public void Shoot() {
		if (shotflag == 1) {
			shotGroup.StartShot(1, 0.5f, 3, player.transform.position.x);
		} else if (shotflag == 2) {
			shotGroup.StartShot(2, 0.2f, 5, 0);
		} else if (shotflag == 3) {
			shotGroup.StartShot(3, 0.1f, 7, player.transform.position.x);
		}
	}
}

public class KidneyLordAI_P2 : EnemyAI, Shooter {
	public GameObject groupObject;
	private KidneyShotGroup_P2 shotGroup;
	public GameObject moveHelperObject_front;
	public GameObject moveHelperObject_back;
	/// <summary>
	/// Taken from the two helper objects in Start. Their deadend flags decide how "run back"
	/// retreats.
	/// </summary>
	private EnemyMoveHelper moveHelper_front;
	private EnemyMoveHelper moveHelper_back;
	protected int shotflag;
	public float p2life = 0.4f;

	private void Start() {
		base.Start();

		currentPhase = 1;

		logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
		mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;

		CommonBossDifficultSetting();
		
		moveHelper_front = moveHelperObject_front.GetComponent<EnemyMoveHelper>();
		moveHelper_back = moveHelperObject_back.GetComponent<EnemyMoveHelper>();
		shotGroup = groupObject.GetComponent<KidneyShotGroup_P2>();
	}

	private void OnEnable() {
		currentPhase = 1;

		if (logicFSM != null && mindFSM != null) {
			logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
			mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;

			CommonBossDifficultSetting();
		}
	}

	private void Update() {
		base.Update();

		logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
		mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;

		if (DeadCheck())
			return;

		// Unlike the P1 controller, it halts a run into attack when the target is within range3
		// and half of rangeAttackAngle.
		StopRunToAttack(range3, rangeAttackAngle / 2.0f);

		CommonRangeCheck();
		ActionChose();
		DoAction();
	}

	private void ActionChose() {
	}

	private void DoAction() {
		string state = mindFSM.ActiveStateName.Trim();

		if (DoCommonActions())
			return;

		if (state.Equals("sa attack")) {
			// The SA attack is a mode action with forced turning, and on failure it reports
			// "Attacked".
			Action_KidneyLord(KidneyLordAction.SAAttack, true, true, "Action",
				true, "Wait", "Attacked",
				GetSkill("sa attack"));
		} else if (state.Equals("attack1")) {
			Action_KidneyLord(KidneyLordAction.Attack1, true, false, "Action",
				false, "Wait", null,
				GetSkill("attack1"));
		} else if (state.Equals("attack2")) {
			Action_KidneyLord(KidneyLordAction.Attack2, true, false, "Action",
				false, "Wait", null,
				GetSkill("attack2"));
		} else if (state.Equals("attack3")) {
			Action_KidneyLord(KidneyLordAction.Attack3, true, false, "Action",
				false, "Wait", null,
				GetSkill("attack3"));
		} else if (state.Equals("attack4")) {
			// Attack4, Attack5 and Attack7 reuse the cooldowns looked up as "attack1", "attack2"
			// and "attack6" instead of names of their own.
			Action_KidneyLord(KidneyLordAction.Attack4, true, false, "Action",
				false, "Wait", null,
				GetSkill("attack1"));
		} else if (state.Equals("attack5")) {
			Action_KidneyLord(KidneyLordAction.Attack5, true, false, "Action",
				false, "Wait", null,
				GetSkill("attack2"));
		} else if (state.Equals("attack6")) {
			Action_KidneyLord(KidneyLordAction.Attack6, true, false, "Action",
				false, "Wait", null,
				GetSkill("attack6"));
		} else if (state.Equals("attack7")) {
			Action_KidneyLord(KidneyLordAction.Attack7, true, false, "Action",
				false, "NextStep", null,
				GetSkill("attack6"));
		}else if (state.Equals("run back")) {
			// It retreats backwards while the back helper sees no dead end. Otherwise it dashes
			// forward on the "dash" cooldown if the front is open, and it stands when both sides
			// are blocked.
			if (!moveHelper_back.deadend) {
				Action_KidneyLord(KidneyLordAction.RunBack, true, false, "Action",
					false, "Stand", null, null);
			} else if(!moveHelper_front.deadend) {
				Action_Common(BasicAIAction.DashFront, true, true,
					"Action", false, "Stand", null,
					GetSkill("dash"));
			}else {
				Action_Common(BasicAIAction.Stand, true, false,
					"Action", false, "Free", null, null);
			}
		}
	}

	public enum KidneyLordAction {
		RunBack = 0,
		SAAttack = 1,
		Attack1 = 2,
		Attack2 = 3,
		Attack3 = 4,
		Attack4 = 5,
		Attack5 = 6,
		Attack6 = 7,
		Attack7 = 8
	}

	public bool Action_KidneyLord(KidneyLordAction action,
		bool turnToPlayer, bool forceTurn,
		string successEvent,
		bool modeAction, string freeFailedEvent,
		string modeFailedEvent,
		SkillCD cd) {
		bool success = false;

		if (!ActionPreProcess(turnToPlayer, forceTurn, cd,
			modeAction, freeFailedEvent, modeFailedEvent))
			return false;

		switch (action) {
			case KidneyLordAction.RunBack:
				// RunBack also needs moveable and skips sending when the logic FSM is already in
				// "run back" or "back free". In either of those cases it reports failure with
				// "Stand".
				if (moveable && space.Equals("ground") && logicFSM.ActiveStateName != "run back" && logicFSM.ActiveStateName != "back free") {
					LogicFSMEvent("RunBack");
					success = true;
				}
				break;
			case KidneyLordAction.SAAttack:
				if (space.Equals("ground")) {
					LogicFSMEvent("SA_Attack");
					success = true;
				}
				break;
			case KidneyLordAction.Attack1:
				if (space.Equals("ground")) {
					LogicFSMEvent("Attack1");
					success = true;
				}
				break;
			case KidneyLordAction.Attack2:
				if (space.Equals("ground")) {
					LogicFSMEvent("Attack2");
					success = true;
				}
				break;
			case KidneyLordAction.Attack3:
				if (space.Equals("ground")) {
					LogicFSMEvent("Attack3");
					success = true;
				}
				break;
			case KidneyLordAction.Attack4:
				if (space.Equals("ground")) {
					LogicFSMEvent("Attack4");
					success = true;
				}
				break;
			case KidneyLordAction.Attack5:
				if (space.Equals("ground")) {
					LogicFSMEvent("Attack5");
					success = true;
				}
				break;
			case KidneyLordAction.Attack6:
				if (space.Equals("ground")) {
					LogicFSMEvent("Attack6");
					success = true;
				}
				break;
			case KidneyLordAction.Attack7:
				if (space.Equals("ground")) {
					LogicFSMEvent("Attack7");
					success = true;
				}
				break;
		}

		ActionFollowProcess(success, cd, successEvent,
			modeAction, freeFailedEvent, modeFailedEvent);

		return success;
	}

	public override bool Defence(AttackProperty attpropety) {
		if (CommonDefence(attpropety))
			return true;

		return false;
	}

	public void SetType(int type) {
		shotflag = type;
	}

	/// <summary>
	/// The tests are separate ifs, but shotflag holds one value, so at most one volley starts per
	/// call. Kinds 3 and 6 pass non-zero second and third arguments, only kind 3 uses the player's
	/// x, and values outside 1 to 7 start nothing.
	/// </summary>
	public void Shoot() {
		if (shotflag == 1) {
			shotGroup.StartShot(1, 0, 1, 0);
		}

		if (shotflag == 2) {
			shotGroup.StartShot(2, 0, 1, 0);
		}

		if (shotflag == 3) {
			shotGroup.StartShot(3, 0.5f, 3, player.transform.position.x);
		}

		if (shotflag == 4) {
			shotGroup.StartShot(4, 0, 1, 0);
		}

		if (shotflag == 5) {
			shotGroup.StartShot(5, 0, 1, 0);
		}

		if (shotflag == 6) {
			shotGroup.StartShot(6, 0.05f, 5, 0);
		}

		if (shotflag == 7) {
			shotGroup.StartShot(7, 0, 1, 0);
		}
	}
}
