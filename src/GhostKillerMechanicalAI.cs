/*
 * Mechanical ghost killer that can self-explode at low health. Each Update first checks, while the
 * mind FSM is in "free handle" and the player is within range3, whether health is at or under 30
 * percent, and if so sends the Explode event before the common range check. DoAction also swaps
 * the SA attack for an explosion below 20 percent health at close range.
 * Action_GhostKillerMechanical turns block, jump close and explode into logic FSM events.
 */
using UnityEngine;

public class GhostKillerMechanicalAI : EnemyAI {
	public enum GhostKillerMechanicalAction {
		Block,
		JumpClose,
		Explode
	}
	
	void Update () {
		base.Update ();
		if (DeadCheck()) {
			//do nothing
			return;
		}
		StopRunToAttack(range3, meleeAttackAngle);
		// Example: curHp 25 of MaxHp 100 gives 0.25, which is at or under 0.3, so Explode is sent
		// when the player is within range3. At 40 of 100 nothing is sent and the normal range
		// check follows.
		if(mindFSM.ActiveStateName == "free handle" && dis <= range3) {
			// Both values are cast to float, so the division is not truncated to 0 the way integer
			// division would be.
			float hpPercent = (float)enemy.curHp / (float)enemy.MaxHp;
			if(hpPercent <= 0.3f) {
				MindFSMEvent ("Explode");
			}
		}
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
			// Option 1 needs either a close, well-aimed melee position or a vertical gap under 2
			// units.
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
			Action_GhostKillerMechanical (GhostKillerMechanicalAction.Block, true, true, 
					"Action", true, "Wait", "Attacked", GetSkill("block"));
		} else if (activeStateName.Equals ("melee attack")) {
			Action_Common (BasicAIAction.MeleeAttack, true, true, "Action", false, "Wait", null, GetSkill ("attack"));
		} else if (activeStateName.Equals ("range attack")) {
			Action_Common (BasicAIAction.RangeAttack, true, true, "Action", false, "NextStep", null, GetSkill ("rangeattack"));
		} else if(activeStateName.Equals("explode")){
			// The explode state passes a null cd, so no skill cooldown is given, and it fails with
			// "Wait".
			Action_GhostKillerMechanical (GhostKillerMechanicalAction.Explode, true, true, 
					"Action", false, "Wait", null, null );
		} else if (activeStateName.Equals ("sa attack")) {
			// At or under 20 percent health and within range3, the SA attack slot explodes
			// instead. Example: 15 of 100 at close range explodes, and 15 of 100 beyond range3
			// does the SA attack.
			float hpPercent = (float)enemy.curHp / (float)enemy.MaxHp;
			if(hpPercent <= 0.2f && dis <= range3){
				Action_GhostKillerMechanical (GhostKillerMechanicalAction.Explode, true, true, 
					"Action", false, "Wait", null, null );
			}else{
				Action_Common (BasicAIAction.MeleeAttackSA, true, true, "Action", true, "Wait", "Attacked", GetSkill ("sa attack"));
			}
		} else if (activeStateName.Equals ("jump front")) {
			Action_GhostKillerMechanical (GhostKillerMechanicalAction.JumpClose, true, false, 
					"Action", false, "NextStep", null, null);
		} 
	}

	public bool Action_GhostKillerMechanical(GhostKillerMechanicalAction action, bool turnToPlayer, bool forceTurn, string successEvent
			, bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd) {
		bool result = false;
		if (!ActionPreProcess (turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent)) {
			return false;
		}
		switch (action) {
		case GhostKillerMechanicalAction.JumpClose:
			if (moveable && jumpable && space.Equals ("ground")) {
				LogicFSMEvent ("JumpClose");
				result = true;
			}
			break;
		case GhostKillerMechanicalAction.Block:
			if(space.Equals("ground") && logicFSM.ActiveStateName != "block"){
				LogicFSMEvent ("Block");	
				result = true;
			}
			break;
		case GhostKillerMechanicalAction.Explode:
			// Explode needs only ground contact, with no moveable or atkable check.
			if(space.Equals("ground")){
				LogicFSMEvent ("Explode");	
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
