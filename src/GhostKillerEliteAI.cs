/*
 * Elite ghost killer that adds a melee combo to the shared block, jump and attack set. Start
 * applies the boss difficulty setting. Each Update uses the common range check and the same
 * ActionChose rules as the other ghost killers. DoAction maps mind states to actions, and the
 * ghost-killer-specific ones are run by Action_GhostKillerElite between the pre-processing and
 * post-processing steps.
 */
using UnityEngine;

public class GhostKillerEliteAI : EnemyAI {
	public enum GhostKillerEliteAction {
		MeleeCombo,
		Block,
		JumpClose
	}
	
	// Use this for initialization
	void Start () {
		base.Start ();
		CommonBossDifficultSetting ();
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
			// Example: with |y| at 1.5 the OR makes Option 1 win whatever the distance or angle.
			// With |y| at 3, the player must be within range3 and inside meleeAttackAngle.
			if ((dis <= range3 && Mathf.Abs (angle) < meleeAttackAngle) || Mathf.Abs (y) < 2) {
				MindFSMEvent ("Option 1");
			} else {
				MindFSMEvent ("Option 2");
			}
		} else if (mindFSM.ActiveStateName == "range 5") {
			// In range 5, being within range4 or nearly level with the player is enough for Option
			// 1.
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
			Action_GhostKillerElite (GhostKillerEliteAction.Block, true, true, 
					"Action", true, "Wait", "Attacked", GetSkill("block"));
		} else if (activeStateName.Equals ("melee attack")) {
			Action_Common (BasicAIAction.MeleeAttack, true, true, "Action", false, "Wait", null, GetSkill ("attack"));
		} else if (activeStateName.Equals ("range attack")) {
			Action_Common (BasicAIAction.RangeAttack, true, true, "Action", false, "NextStep", null, GetSkill ("rangeattack"));
		} else if (activeStateName.Equals ("range combo")) {
			Action_GhostKillerElite (GhostKillerEliteAction.MeleeCombo, true, false, 
					"Action", false, "NextStep", null, GetSkill("melee combo"));
		} else if (activeStateName.Equals ("melee combo")) {
			Action_GhostKillerElite (GhostKillerEliteAction.MeleeCombo, true, false, 
					"Action", false, "NextStep", null, GetSkill("melee combo"));
		} else if (activeStateName.Equals ("sa attack")) {
			Action_Common (BasicAIAction.MeleeAttackSA, true, true, "Action", true, "Wait", "Attacked", GetSkill ("sa attack"));
		} else if (activeStateName.Equals ("jump front")) {
			Action_GhostKillerElite (GhostKillerEliteAction.JumpClose, true, false, 
					"Action", false, "NextStep", null, null);
		} 
	}

	public bool Action_GhostKillerElite(GhostKillerEliteAction action, bool turnToPlayer, bool forceTurn, string successEvent
			, bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd) {
		bool result = false;
		if (!ActionPreProcess (turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent)) {
			return false;
		}
		switch (action) {
		case GhostKillerEliteAction.JumpClose:
			if (moveable && jumpable && space.Equals ("ground")) {
				LogicFSMEvent ("JumpClose");
				result = true;
			}
			break;
		case GhostKillerEliteAction.Block:
			// Block is not re-sent while the logic FSM is already in "block".
			if(space.Equals("ground") && logicFSM.ActiveStateName != "block"){
				LogicFSMEvent ("Block");	
				result = true;
			}
			break;
		case GhostKillerEliteAction.MeleeCombo:
			// The combo also needs atkable. Block and jump close do not check it.
			if(atkable && space.Equals("ground")){
				LogicFSMEvent ("MeleeCombo");	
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
