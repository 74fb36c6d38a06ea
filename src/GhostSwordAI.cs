/*
 * Runs a three-phase boss enemy whose phase depends on its HP ratio. Each frame Update copies
 * currentPhase into the "Phase" variable of both FSMs and rechecks HP. RangeCheck then chooses a
 * distance band in the mind FSM, and ActionChose refines the two closest bands. DoAction turns the
 * mind state into an Action_GhostSword call, which sends a phase-specific event to the logic FSM
 * between ActionPreProcess and ActionFollowProcess. Entering phase 2 takes two steps: the HP
 * threshold only sets activePhase, and currentPhase changes later in RangeCheck. Defence keeps a
 * count of blocked hits that the Block action resets.
 */
using System;
using UnityEngine;

public class GhostSwordAI : EnemyAI {
	/// <summary>
	/// Phase unlocked by HP. It can run ahead of currentPhase until the ground transform in
	/// RangeCheck catches up.
	/// </summary>
	private int activePhase;
	public GameObject angryEffect;
	/// <summary>
	/// Counts hits absorbed in the current block. It is reset to 0 each time a Block starts.
	/// </summary>
	private int defenceCount;
	/// <summary>
	/// HP ratio thresholds. A ratio at or below p2life unlocks phase 2, and at or below p3life it
	/// enters phase 3.
	/// </summary>
	public float p2life = 0.6f;
	public float p3life = 0.3f;

	private void Start() {
		base.Start();

		currentPhase = 1;
		activePhase = 1;
		defenceCount = 0;
		logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
		mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
		GlobalSystemData.SetActiveRecursively(angryEffect, false);

		CommonBossDifficultSetting();
	}

	/// <summary>
	/// Resets phase state so a re-enabled boss starts at phase 1. The FSM writes are skipped while
	/// either FSM is still null, because it can be enabled before Start has assigned them.
	/// </summary>
	private void OnEnable() {
		currentPhase = 1;
		activePhase = 1;
		defenceCount = 0;

		GlobalSystemData.SetActiveRecursively(angryEffect, false);

		if (logicFSM != null && mindFSM != null) {
			logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
			mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;

			CommonBossDifficultSetting();
		}
	}

	private void Update() {
		base.Update();

		// The FSMs get the phase as it was before this frame's HP check, so a phase change made
		// below reaches the Phase variables on the next Update.
		logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
		mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;

		// At zero HP it only hides the angry effect and returns before DeadCheck and any action
		// selection.
		if (enemy.curHp <= 0) {
			GlobalSystemData.SetActiveRecursively(angryEffect, false);
			return;
		}
		if (DeadCheck())
			return;

		// Example: with MaxHp 1000, curHp 550 gives 0.55, which is at most 0.6, so activePhase
		// becomes 2. Later, curHp 250 gives 0.25, at most 0.3, so currentPhase becomes 3 and the
		// effect turns on. Because of the else-if, phase 3 cannot be set on the same frame that
		// activePhase first becomes 2.
		float hpratio = (float)enemy.curHp / (float)enemy.MaxHp;

		if (hpratio <= p2life && activePhase < 2) {
			activePhase = 2;
		} else if (hpratio <= p3life && currentPhase < 3) {
			currentPhase = 3;
			GlobalSystemData.SetActiveRecursively(angryEffect, true);
		}

		StopRunToAttack(range3, meleeAttackAngle);

		RangeCheck();
		ActionChose();
		DoAction();
	}


	private void RangeCheck() {
		// Acts only while the mind FSM waits in "free handle". A pending phase 2 transform takes
		// priority over distance, and it fires only on the ground.
		if (mindFSM.ActiveStateName == "free handle") {
			if (activePhase == 2 && currentPhase < 2 &&
				space.Equals("ground")) {
				LogicFSMEvent("Transform");
				MindFSMEvent("Action");
				GlobalSystemData.SetActiveRecursively(angryEffect, false);
				// If currentPhase already reached 3 before this branch ran, the currentPhase < 2
				// test fails and the transform is never sent.
				currentPhase = 2;
			} else if (Mathf.Abs(x) > range1)
				MindFSMEvent("Option 1");
			else if (Mathf.Abs(x) <= range1 && Mathf.Abs(x) > range2)
				MindFSMEvent("Option 2");
			else if (Mathf.Abs(x) <= range2 && Mathf.Abs(x) > range3)
				MindFSMEvent("Option 3");
			else if (Mathf.Abs(x) <= range3 && Mathf.Abs(x) > range4)
				MindFSMEvent("Option 4");
			else
				MindFSMEvent("Option 5");
		}
	}

	private void ActionChose() {
		if (mindFSM.ActiveStateName == "range 4") {
			// In band 4 it picks Option 1 when the target is within range3 and inside the melee
			// angle, or when the vertical offset |y| is under 2. Otherwise it picks Option 2.
			if ((dis <= range3 && Mathf.Abs(angle) < meleeAttackAngle) ||
				Mathf.Abs(y) < 2.0f)
				MindFSMEvent("Option 1");
			else
				MindFSMEvent("Option 2");
		} else if (mindFSM.ActiveStateName == "range 5") {
			if (dis <= range4 || Mathf.Abs(y) < 2.0f)
				MindFSMEvent("Option 1");
			else
				MindFSMEvent("Option 2");
		}
	}

	private void DoAction() {
		string state = mindFSM.ActiveStateName.Trim();

		// This runs before DoCommonActions, so it is handled even when a common action consumes
		// the frame. In phase 3 it becomes a forced-turn dash on the "dash" cooldown instead of a
		// plain run.
		if (state.Equals("run close")) {
			if (currentPhase == 3)
				Action_GhostSword(GhostSwordAction.DashFront,
					true, true, "Action",
					false, "NextStep", null,
					GetSkill("dash"));
			else
				Action_Common(BasicAIAction.Run, true, false, "Action",
					false, "Free", null, null);
		}

		if (DoCommonActions())
			return;

		if (state.Equals("block")) {
			// Block and "sa attack" are mode actions with forced turning. On failure they report
			// "Attacked" rather than only "Wait".
			Action_GhostSword(GhostSwordAction.Block, true, true, "Action",
				true, "Wait", "Attacked",
				GetSkill("block"));
		} else if (state.Equals("sa attack")) {
			Action_GhostSword(GhostSwordAction.Shock, true, true, "Action",
				true, "Wait", "Attacked",
				GetSkill("shock"));
		} else if (state.Equals("chongci")) {
			Action_GhostSword(GhostSwordAction.RushAttack, true, false, "Action",
				false, "NextStep", null,
				GetSkill("rushattack"));
		} else if (state.Equals("range attack")) {
			Action_GhostSword(GhostSwordAction.RangeAttack, true, false, "Action",
				false, "NextStep", null,
				GetSkill("rangeattack"));
		} else if (state.Equals("dash attack")) {
			Action_GhostSword(GhostSwordAction.DashAttack, true, false, "Action",
				false, "NextStep", null,
				GetSkill("dashattack"));
		} else if (state.Equals("melee")) {
			Action_GhostSword(GhostSwordAction.MeleeCombo, true, false, "Action",
				false, "Wait", null,
				GetSkill("melee"));
		} else if (state.Equals("shock")) {
			Action_GhostSword(GhostSwordAction.Shock, true, false, "Action",
				false, "Wait", null,
				GetSkill("shock"));
		} else if (state.Equals("dash away")) {
			Action_GhostSword(GhostSwordAction.RushAttack, true, false, "Action",
				false, "Wait", null,
				GetSkill("rushattack"));
		}
	}

	public enum GhostSwordAction {
		DashFront = 0,
		Block = 1,
		RushAttack = 2,
		RangeAttack = 3,
		DashAttack = 4,
		MeleeCombo = 5,
		Shock = 6
	}

	/// <summary>
	/// Returns false without calling ActionFollowProcess when ActionPreProcess rejects the action.
	/// Otherwise it sends at most one logic event, reports the outcome through ActionFollowProcess,
	/// and returns it. Every case requires space "ground".
	/// </summary>
	public bool Action_GhostSword(GhostSwordAction action,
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
			case GhostSwordAction.Block:
				// It does not restart a block that is already active, and it clears defenceCount
				// so the counter logic in Defence starts over.
				if (space.Equals("ground") &&
					logicFSM.ActiveStateName != "block") {
					LogicFSMEvent("Block");
					defenceCount = 0;
					success = true;
				}
				break;
			case GhostSwordAction.RushAttack:
				if (space.Equals("ground")) {
					switch (currentPhase) {
						case 1:
							LogicFSMEvent("Atk_Rush");
							break;
						case 2:
							LogicFSMEvent("Atk_Rush");
							break;
						case 3:
							LogicFSMEvent("Atk_Flurry P2");
							break;
					}

					success = true;
				}

				break;
			case GhostSwordAction.RangeAttack:
				if (space.Equals("ground")) {
					// Phase 1 has no case here, so on the ground no event is sent but success is
					// still set to true.
					switch (currentPhase) {
						case 2:
							LogicFSMEvent("Atk_Grab");
							break;
						case 3:
							LogicFSMEvent("Atk_Blast P2");
							break;
					}

					success = true;
				}

				break;
			case GhostSwordAction.DashAttack:
				if (space.Equals("ground")) {
					LogicFSMEvent("Atk_RushBlade");
					success = true;
				}

				break;
			case GhostSwordAction.MeleeCombo:
				if (space.Equals("ground")) {
					switch (currentPhase) {
						case 1:
							LogicFSMEvent("MeleeCombo P1");
							break;
						case 2:
							LogicFSMEvent("MeleeCombo P2");
							break;
						case 3:
							LogicFSMEvent("MeleeCombo P2");
							break;
					}

					success = true;
				}
				break;
			case GhostSwordAction.Shock:
				if (space.Equals("ground")) {
					LogicFSMEvent("Atk_Shock");
					success = true;
				}

				break;
			case GhostSwordAction.DashFront:
				if (space.Equals("ground")) {
					LogicFSMEvent("DashFront");
					success = true;
				}

				break;
		}

		ActionFollowProcess(success, cd, successEvent,
			modeAction, freeFailedEvent, modeFailedEvent);

		return success;
	}

	/// <summary>
	/// A frontal hit during "block" counts as defended only when difficulty is non-zero. From the
	/// second blocked hit on, the boss counters with an event chosen by phase. Example: hit 1 sets
	/// the count to 1 with no counter, and hit 2 sets it to 2 and counters. Any other hit falls
	/// back to CommonDefence.
	/// </summary>
	public override bool Defence(AttackProperty attpropety) {
		if (GameMain.Instance.gameDifficult != 0 &&
			logicFSM.ActiveStateName == "block" &&
			enemyController.IsFaceTarget(attpropety.father)) {
			defenceCount++;

			if (defenceCount > 1)
				switch (currentPhase) {
					case 1:
						LogicFSMEvent("DirectMeleeCombo P1");
						break;
					case 2:
						LogicFSMEvent("Atk_Tiaokong");
						break;
					case 3:
						LogicFSMEvent("Atk_Tiaokong");
						break;
				}

			return true;
		}

		if (CommonDefence(attpropety))
			return true;
		else
			return false;
	}
}
