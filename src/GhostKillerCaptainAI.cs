/*
 * Captain version of the ghost killer that can also summon. Start applies the boss difficulty
 * setting and caches the Summoner. Each Update runs its own RangeCheck, which puts a ready summon
 * skill ahead of the closer range options, and then the same ActionChose and DoAction steps as the
 * plain ghost killer. DoAction adds a "summon" state, and Action_GhostKillerCaptain handles it by
 * sending the Summon logic event and calling the Summoner in the same step.
 */
using UnityEngine;

public class GhostKillerCaptainAI : GhostKillerAI {
	public enum GhostKillerCaptainAction {
		Block,
		JumpClose,
		Summon
	}
	
	/// <summary>
	/// Taken from the same GameObject in Start. The summon action needs it to be present.
	/// </summary>
	private Summoner summoner;
	
	// Use this for initialization
	void Start () {
		base.Start ();
		CommonBossDifficultSetting ();
		summoner = GetComponent<Summoner>();
	}
	
	void Update () {
		base.Update ();
		if (DeadCheck()) {
			//do nothing
			return;
		}
		StopRunToAttack(range3, meleeAttackAngle);
		RangeCheck ();
		ActionChose ();
		DoAction ();
	}
	
	private void RangeCheck(){
		if (mindFSM.ActiveStateName == "free handle") {
			// The far check comes before the summon check, so the captain summons only when |x| is
			// within range1. Example with range1 10, range2 6, range3 3, range4 1 and summon not
			// ready: x = -5 gives |x| 5, which is within range2 and above range3, so Option 3 is
			// sent.
			if(Mathf.Abs(x) > range1) {
				MindFSMEvent("Option 1");
			 } else if(GetSkill("summon").ready()){
				MindFSMEvent("NextStep");
			}else if (Mathf.Abs(x) <= range1 && Mathf.Abs(x) > range2) {
				MindFSMEvent("Option 2");
			} else if (Mathf.Abs(x) <= range2 && Mathf.Abs(x) > range3) {
				MindFSMEvent("Option 3");
			} else if (Mathf.Abs(x) <= range3 && Mathf.Abs(x) > range4) {
				MindFSMEvent("Option 4");
			} else {
				MindFSMEvent("Option 5");
			}
		}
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
			Action_GhostKillerCaptain (GhostKillerCaptainAction.Block, true, true, 
				"Action", true, "Wait", "Attacked", GetSkill("block"));
		} else if (activeStateName.Equals ("melee attack")) {
			Action_Common (BasicAIAction.MeleeAttack, true, true, "Action", false, "Wait", null, GetSkill ("attack"));
		} else if (activeStateName.Equals ("range attack")) {
			Action_Common (BasicAIAction.RangeAttack, true, true, "Action", false, "NextStep", null, GetSkill ("rangeattack"));
		} else if (activeStateName.Equals ("sa attack")) {
			Action_Common (BasicAIAction.MeleeAttackSA, true, true, "Action", true, "Wait", "Attacked", GetSkill ("sa attack"));
		} else if (activeStateName.Equals ("jump front")) {
			Action_GhostKillerCaptain (GhostKillerCaptainAction.JumpClose, true, false, 
				"Action", false, "NextStep", null, null);
		} else if (activeStateName.Equals ("summon")) {
			// Summon uses the "summon" skill's cooldown and sends "Wait" if it fails.
			Action_GhostKillerCaptain (GhostKillerCaptainAction.Summon, true, false, 
				"Action", false, "Wait", null, GetSkill ("summon"));
		}
	}
	
	public bool Action_GhostKillerCaptain(GhostKillerCaptainAction action, bool turnToPlayer, bool forceTurn, string successEvent
			, bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd) {
		bool result = false;
		if (!ActionPreProcess (turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent)) {
			return false;
		}
		switch (action) {
		case GhostKillerCaptainAction.JumpClose:
			if (moveable && jumpable && space.Equals ("ground")) {
				LogicFSMEvent ("JumpClose");
				result = true;
			}
			break;
		case GhostKillerCaptainAction.Block:
			if(space.Equals("ground") && logicFSM.ActiveStateName != "block"){
				LogicFSMEvent ("Block");	
				result = true;
			}
			break;
		case GhostKillerCaptainAction.Summon:
			if(space.Equals("ground")){
				LogicFSMEvent ("Summon");
				// The animation event and the actual spawn happen together, and only when the
				// captain is on the ground.
				summoner.Summon();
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
