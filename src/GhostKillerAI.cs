/*
 * Per-frame decision logic for a ground enemy driven by two state machines: a mind FSM that
 * decides and a logic FSM that acts. Each Update runs the base update and a death check, then
 * range classification, then ActionChose, which sends option events from the player's distance,
 * angle and height, then DoAction, which reads the mind state and starts the matching action.
 * Block and jump close go through Action_GhostKiller; the other actions go through Action_Common.
 */
using UnityEngine;

public class GhostKillerAI : EnemyAI {
	/// <summary>
	/// Only the actions handled in Action_GhostKiller; melee, ranged and SA attacks use
	/// BasicAIAction instead.
	/// </summary>
	public enum GhostKillerAction {
		Block,
		JumpClose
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
			// Range 3 is decided by facing alone. With angle 15 the player is inside 20 degrees
			// and Option 1 is sent; with -25 it is Option 2.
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
		// This is a separate if, not part of the chain above, so it is checked even when a range
		// branch already sent an event in this call. When y is exactly 0, no event is sent.
		if (mindFSM.ActiveStateName == "jump close") {
			if (y < 0) {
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
			// Block passes modeAction true with "Attacked" as its mode failure event, while jump
			// front below passes a null cd.
			Action_GhostKiller (GhostKillerAction.Block, true, true, 
				"Action", true, "Wait", "Attacked", GetSkill("block"));
		} else if (activeStateName.Equals ("melee attack")) {
			Action_Common (BasicAIAction.MeleeAttack, true, true, "Action", false, "Wait", null, GetSkill ("attack"));
		} else if (activeStateName.Equals ("range attack")) {
			Action_Common (BasicAIAction.RangeAttack, true, true, "Action", false, "NextStep", null, GetSkill ("rangeattack"));
		} else if (activeStateName.Equals ("sa attack")) {
			Action_Common (BasicAIAction.MeleeAttackSA, true, true, "Action", true, "Wait", "Attacked", GetSkill ("sa attack"));
		} else if (activeStateName.Equals ("jump front")) {
			Action_GhostKiller (GhostKillerAction.JumpClose, true, false, 
				"Action", false, "NextStep", null, null);
		}
	}
	
	public bool Action_GhostKiller(GhostKillerAction action, bool turnToPlayer, bool forceTurn, string successEvent
			, bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd) {
		bool result = false;
		// If the pre-check fails, the method returns false at once and ActionFollowProcess is
		// skipped. Otherwise ActionFollowProcess runs on both success and failure, and result
		// tells it which.
		if (!ActionPreProcess (turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent)) {
			return false;
		}
		switch (action) {
		case GhostKillerAction.JumpClose:
			if (moveable && jumpable && space.Equals ("ground")) {
				LogicFSMEvent ("JumpClose");
				result = true;
			}
			break;
		case GhostKillerAction.Block:
			// Block is not re-sent while the logic FSM is already in "block".
			if(space.Equals("ground") && logicFSM.ActiveStateName != "block"){
				LogicFSMEvent ("Block");	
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
