/*
 * Runs a small enemy whose behaviour changes after a time budget. A timer grows only while
 * enemy.enableAI is set. Once it passes runTime, the mind FSM leaves its first option from "free
 * handle". The mind FSM also drives an optional special action and a random turn, each gated by a
 * named skill cooldown. DoAction maps the remaining states to logic FSM events through
 * Action_ChestMonster. Defence also treats the logic state "close" as a full block.
 */
using System;
using UnityEngine;

public class GoblinAI : EnemyAI {
	/// <summary>
	/// Seconds of AI-enabled time since the enemy was last started or enabled.
	/// </summary>
	private float destroytimer;
	/// <summary>
	/// Found among child objects in Start and checked in "free run" for a dead end.
	/// </summary>
	private EnemyMoveHelper moveHelper;
	public float runTime;
	/// <summary>
	/// Chance of turning around, as a percentage from 0 to 100.
	/// </summary>
	public int turnProbability;

	private void Start() {
		base.Start();

		destroytimer = 0;
		moveHelper = GetComponentInChildren<EnemyMoveHelper>();
	}

	private void OnEnable() {
		destroytimer = 0;
	}

	private void Update() {
		if (enemy.enableAI)
			destroytimer += Time.deltaTime;

		base.Update();

		if (DeadCheck())
			return;

		// A dead end while freely running advances the logic FSM so the enemy stops running into
		// it.
		if (logicFSM.ActiveStateName.Equals("free run"))
			if (moveHelper.deadend)
				LogicFSMEvent("NextStep");

		ActionChose();
		DoAction();
	}

	private void ActionChose() {
		string state = mindFSM.ActiveStateName.Trim();

		if (state.Equals("free handle")) {
			if (destroytimer > runTime) {
				MindFSMEvent("Option 2");
			} else
				MindFSMEvent("Option 1");
		} else if (state.Equals("sp action")) {
			// The special action is taken only when its cooldown is ready, and casting it restarts
			// that cooldown.
			if (GetSkill("sp action").ready()) {
				GetSkill("sp action").cast();
				MindFSMEvent("Option 2");
			} else
				MindFSMEvent("Option 1");
		}

		if (state.Equals("turn")) {
			if (GetSkill("turn").ready()) {
				// Random.Range with int arguments returns 0 to 99. For example, turnProbability 30
				// turns about 30% of the time, 0 never turns and 100 always does. The cooldown is
				// cast whether or not the turn happens.
				if (UnityEngine.Random.Range(0, 100) < turnProbability)
					enemyController.TurnAround();
				GetSkill("turn").cast();
			}

			// "NextStep" is sent even when the skill is not ready, so the state never stalls here.
			MindFSMEvent("NextStep");
		}
	}

	private void DoAction() {
		if (DoCommonActions())
			return;

		string state = mindFSM.ActiveStateName.Trim();
		if (state.Equals("jump")) {
			// None of these actions turn toward the player. Jump and timeout use no cooldown,
			// while closeup and asleep use their named skills.
			Action_ChestMonster(ChestMonsterAction.Jump, false, false, "Action",
				false, "Free", null, null);
		} else if (state.Equals("closeup")) {
			Action_ChestMonster(ChestMonsterAction.Close, false, false, "Action",
				false, "Free", null, GetSkill("closeup"));
		} else if (state.Equals("asleep")) {
			Action_ChestMonster(ChestMonsterAction.Asleep, false, false, "Action",
				false, "Free", null, GetSkill("asleep"));
		} else if (state.Equals("timeout")) {
			Action_ChestMonster(ChestMonsterAction.TimeOut, false, false, "Action",
				false, "Free", null, null);
		}
	}

	public enum ChestMonsterAction {
		Jump = 0,
		Close = 1,
		Asleep = 2,
		TimeOut = 3
	}

	public bool Action_ChestMonster(ChestMonsterAction action,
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
			case ChestMonsterAction.Jump:
				if (space.Equals("ground")) {
					LogicFSMEvent("JumpUp");
					success = true;
				}
				break;
			case ChestMonsterAction.Close:
				if (space.Equals("ground")) {
					LogicFSMEvent("Close");
					success = true;
				}
				break;
			case ChestMonsterAction.Asleep:
				if (space.Equals("ground")) {
					LogicFSMEvent("FunAction");
					success = true;
				}
				break;
			case ChestMonsterAction.TimeOut:
				if (space.Equals("ground")) {
					LogicFSMEvent("TimeOut");
					success = true;
				}
				break;
		}

		ActionFollowProcess(success, cd, successEvent,
			modeAction, freeFailedEvent, modeFailedEvent);

		return success;
	}

	/// <summary>
	/// CommonDefence is checked first. Failing that, any hit while the logic FSM is in "close" is
	/// absorbed.
	/// </summary>
	public override bool Defence(AttackProperty attpropety) {
		if (CommonDefence(attpropety))
			return true;

		if (logicFSM.ActiveStateName.Equals("close"))
			return true;

		return false;
	}
}
