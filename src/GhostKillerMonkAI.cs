/*
 * Monk variant of the ghost killer with a second attack. Each Update runs the common range check,
 * the shared ActionChose rules and DoAction. DoAction sends "attack2" to Action_GhostKillerMonk
 * with its own skill cooldown. That method, like the other variants, sends a logic FSM event
 * between ActionPreProcess and ActionFollowProcess, and it returns whether the action started.
 */
using UnityEngine;

public class GhostKillerMonkAI : EnemyAI {
	public enum GhostKillerMonkAction {
		Block,
		JumpClose,
		Attack2
	}
	
	void Update () {
		base.Update ();
		if (DeadCheck()) {
			//do nothing
			return;
		}
		StopRunToAttack(range3, meleeAttackAngle);
		CommonRangeCheck ();
		ActionChose ();
		DoAction ();
	}
	
	private void ActionChose(){
		if (mindFSM.ActiveStateName == "range 3") {
			if (Mathf.Abs (angle) < 20) {
				MindFSMEvent ("Option 1");
			} else {
				MindFSMEvent ("Option 2");
			}
		} else if (mindFSM.ActiveStateName == "range 4") {
			if ((dis <= range3 && Mathf.Abs (angle) < meleeAttackAngle) || Mathf.Abs (y) < 2) {
				MindFSMEvent ("Option 1");
			} else {
				MindFSMEvent ("Option 2");
			}
		} else if (mindFSM.ActiveStateName == "range 5") {
			if (dis <= range4 || Mathf.Abs (y) < 2) {
				MindFSMEvent ("Option 1");
			} else {
				MindFSMEvent ("Option 2");
			}
		} 
		if (mindFSM.ActiveStateName == "jump close") {
			if (y < 0) {
				// The player is above (y < 0), so the monk waits while the player is airborne and
				// moves to Option 2 once the player lands.
				if (!player.GetComponentInChildren<MoveHelper> ().isGround) { //player起跳
					MindFSMEvent ("Wait");
				} else { //player落地
					MindFSMEvent ("Option 2");
				}
			} else if (y > 0) {
				MindFSMEvent ("Option 1");
			}
		}
	}
	
	private void DoAction(){
		if (DoCommonActions ()) {
			//此状态是共同状态，若被执行了，就结束这次行动吧
			return;
		}
		string activeStateName = mindFSM.ActiveStateName.Trim ();
		if (activeStateName.Equals ("block")) {
			Action_GhostKillerMonk (GhostKillerMonkAction.Block, true, true, 
				"Action", true, "Wait", "Attacked", GetSkill("block"));
		} else if (activeStateName.Equals ("melee attack")) {
			// Unlike the other ghost killers, the monk's melee attack passes forceTurn false.
			Action_Common (BasicAIAction.MeleeAttack, true, false, "Action", false, "Wait", null, GetSkill ("attack"));
		} else if (activeStateName.Equals ("attack2")) {
			// Attack2 uses its own "attack2" cooldown and sends NextStep if it fails.
			Action_GhostKillerMonk (GhostKillerMonkAction.Attack2, true, false, 
				"Action", false, "NextStep", null, GetSkill("attack2"));
		} else if (activeStateName.Equals ("range attack")) {
			Action_Common (BasicAIAction.RangeAttack, true, true, "Action", false, "NextStep", null, GetSkill ("rangeattack"));
		} else if (activeStateName.Equals ("sa attack")) {
			Action_Common (BasicAIAction.MeleeAttackSA, true, true, "Action", true, "Wait", "Attacked", GetSkill ("sa attack"));
		} else if (activeStateName.Equals ("jump front")) {
			Action_GhostKillerMonk (GhostKillerMonkAction.JumpClose, true, false, 
				"Action", false, "NextStep", null, null);
		}
	}

	public bool Action_GhostKillerMonk(GhostKillerMonkAction action, bool turnToPlayer, bool forceTurn, string successEvent
			, bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd) {
		bool result = false;
		if (!ActionPreProcess (turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent)) {
			return false;
		}
		switch (action) {
		case GhostKillerMonkAction.JumpClose:
			if (moveable && jumpable && space.Equals ("ground")) {
				LogicFSMEvent ("JumpClose");
				result = true;
			}
			break;
		case GhostKillerMonkAction.Block:
			// The check on the logic state keeps Block from being re-sent while blocking.
			if(space.Equals("ground") && logicFSM.ActiveStateName != "block"){
				LogicFSMEvent ("Block");	
				result = true;
			}
			break;
		case GhostKillerMonkAction.Attack2:
			// Attack2 only needs ground contact; atkable is not checked here.
			if(space.Equals("ground")){
				LogicFSMEvent ("Attack2");	
				result = true;
			}
			break;
		default:
			break;
		}
		ActionFollowProcess (result, cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);
		return result;
	}
	
	public override bool Defence (AttackProperty attpropety)
	{	
		return CommonDefence (attpropety);
	}
}
