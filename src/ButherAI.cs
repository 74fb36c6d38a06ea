/*
 * Boss AI with two phases. Update moves to phase 2 once health falls to p2life of the maximum,
 * shows angryEffect, and copies the phase into the logic FSM every frame. It also settles the
 * logic FSM's dash check from horizontal distance and facing, and maps distance ranges to mind-FSM
 * options. DoAction then turns the mind state into a logic event through Action_Common or
 * Action_Butcher. Defence returns false for every attack.
 */
using UnityEngine;
using EasyMotion2D;

public class ButherAI : EnemyAI{
	
	public enum ButcherAction{
		Block,
		TurnAround,
		MeleeHeavy,
		RushAttack,
		Bati
	}
	
	public GameObject angryEffect;

	public float p2life = 0.5f;
	// Use this for initialization
	void Start () {
		base.Start();
		currentPhase = 1;
		GlobalSystemData.SetActiveRecursively(angryEffect, false);
		
		CommonBossDifficultSetting();

		restoreMode = false;
		counterMode = false;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update();
		
		// Checked before DeadCheck. At zero health, blocking is turned off, the effect is hidden,
		// and nothing else runs this frame.
		if(enemy.curHp <= 0){
			blockChance = 0;
			GlobalSystemData.SetActiveRecursively(angryEffect, false);
			return;
		}
		if(DeadCheck())
			return;


		
		// For example, MaxHp 200 and curHp 100 give 0.5, which meets the default p2life. Nothing
		// here ever sets the phase back to 1.
		float life = (float)enemy.curHp / (float)enemy.MaxHp;
		if(life <= p2life && currentPhase < 2){
			//angry
			GlobalSystemData.SetActiveRecursively(angryEffect, true);
			currentPhase = 2;
			//AI 行为改变
		}
		logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
		
		
		StopRunToAttack(range3, meleeAttackAngle);
		
		//dashh
		if(logicFSM.ActiveStateName == "dash check"){
			// Between range4 and 15 units away, the boss attacks if facing the player and blocks
			// otherwise. Within range4 it always blocks, and further away it stands.
			if(Mathf.Abs(x) <= 15f && Mathf.Abs(x) > range4){
				if(enemyController.IsFacePlayer()){
					LogicFSMEvent("MeleeAttack_HeavySA");
				}else{
					LogicFSMEvent("BlockP2");
				}
			}else if(Mathf.Abs(x) <= range4){
				LogicFSMEvent("BlockP2");
			}else{
				LogicFSMEvent("Stand");
			}
		}
		

		CommonRangeCheck();
		ActionChose();
		DoAction();
	}
	
	private void ActionChose(){
		if(mindFSM.ActiveStateName == "range 2"){
			if(enemyController.IsFacePlayer()){
				MindFSMEvent("Option 1");
			}else{
				MindFSMEvent("Turn");
			}
		}else if(mindFSM.ActiveStateName == "range 3"){
			if(enemyController.IsFacePlayer()){
				MindFSMEvent("Option 1");
			}else{
				MindFSMEvent("DashFront");
			}
		}else if(mindFSM.ActiveStateName == "range 4"){
			if(enemyController.IsFacePlayer()){
				// && binds before ||, so Option 1 fires either when distance and cone both fit or
				// whenever the vertical gap is under 2.
				if(dis <= range3 && Mathf.Abs(angle) < meleeAttackAngle || (Mathf.Abs(y) < 2)){
					MindFSMEvent("Option 1");
				}else{
					MindFSMEvent("Option 2");
				}
			}else{
				MindFSMEvent("Option 3");
			}
		}else if(mindFSM.ActiveStateName == "range 5"){
			if(enemyController.IsFacePlayer()){
				if(dis <= range4 || (Mathf.Abs(y) < 2) ){
					MindFSMEvent("Option 1");
				}else{
					MindFSMEvent("Option 2");
				}
			}else{
				MindFSMEvent("Option 3");
			}
		}
		
		
		// Runs after the range checks, so a jump close state is always sent Wait.
		if(mindFSM.ActiveStateName == "jump close"){
			MindFSMEvent("Wait");
		}
		
	}
	
	private void DoAction(){
		
		if(enemy.curHp <= 0)
			return;
		
		string state = mindFSM.ActiveStateName.Trim();
		
		if(state.Equals("fun action")){
			Action_Common(BasicAIAction.Fun, false,false, "Action", false, "Free", null, GetSkill("funaction"));
		}else if(state.Equals("stand")){
			Action_Common(BasicAIAction.Stand, false,false, "NextStep", false, "Free", null, null);
		}else if(state.Equals("run close")){
			Action_Common(BasicAIAction.Run, false,false, "Action", false, "Free", null, null);
		}else if(state.Equals("dash back")){
			Action_Common(BasicAIAction.DashBack, false,false, "Action", true, "Wait", "Attacked", GetSkill("dash"));
		}else if(state == "dash front"){
			Action_Common(BasicAIAction.DashFront, false,false, "Action", true, "Wait", "Attacked", GetSkill("dash"));
		}
		
		// A separate chain from the one above. Because state holds a single value, at most one
		// branch across both chains runs.
		if(state.Equals("block")){
			// Here cd is null and mode action is on, while the defense state below uses the melee3
			// cooldown in free mode for the same block.
			Action_Butcher(ButcherAction.Block, false, false, "Action", true, "Wait", "Attacked", null);
		}else if(state.Equals("melee1")){
			Action_Common(BasicAIAction.MeleeAttack, false, false, "Action", false, "Wait", null, GetSkill("melee1"));
		}else if(state.Equals("melee2")){
			Action_Butcher(ButcherAction.MeleeHeavy, false, false, "Action", false, "NextStep", null, GetSkill("melee2"));
		}else if(state.Equals("grab")){
			Action_Common(BasicAIAction.RangeAttack, false, false, "Action", false, "NextStep", null, GetSkill("range1"));
		}else if(state.Equals("rush")){
			Action_Butcher(ButcherAction.RushAttack, false, false, "Action", false, "NextStep", null, GetSkill("rush"));
		}else if(state.Equals("defense")){
			Action_Butcher(ButcherAction.Block, false, false, "Action", false, "Wait", null, GetSkill("melee3"));
		}else if(state.Equals("turn")){
			Action_Butcher(ButcherAction.TurnAround, false, false, "Action", false, "Wait", null, null);
		}else if(state.Equals("bati")){
			Action_Butcher(ButcherAction.Bati, false, false, "Action", false, "NextStep", null, null);
		}
		
	}
	

	public bool Action_Butcher(ButcherAction action, bool turnToPlayer, bool forceTurn, string successEvent, bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd){
		bool actionSuccessed = false;
		if(!ActionPreProcess(turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent)){
			return false;
		}
		
		switch(action){
		case ButcherAction.Block:
			//防御
			if(space.Equals("ground") && logicFSM.ActiveStateName != "block"){
				// Success is reported even if currentPhase matches neither case and no event is
				// sent.
				switch(currentPhase){
				case 1: LogicFSMEvent("Block");
					break;
				case 2: LogicFSMEvent("BlockP2");
					break;
				}
				actionSuccessed = true;
			}
			break;
		case ButcherAction.TurnAround:	//后退转身
			// Turning needs moveable, while the attack cases need atkable.
			if(moveable && space.Equals("ground")){
				LogicFSMEvent("Turn");
				actionSuccessed = true;
			}
			break;
		case ButcherAction.MeleeHeavy:
			if(atkable && space.Equals("ground")){
				LogicFSMEvent("MeleeAttack_Heavy");
				actionSuccessed = true;
			}
			break;
		case ButcherAction.RushAttack:
			if(atkable && space.Equals("ground")){
				LogicFSMEvent("RushAttack");
				actionSuccessed = true;
			}
			break;
		case ButcherAction.Bati:
			if(atkable && space.Equals("ground")){
				LogicFSMEvent("MeleeAttack_SA");
				actionSuccessed = true;
			}
			break;
		}
		
		ActionFollowProcess(actionSuccessed, cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);
		
		return actionSuccessed;
	}

	public override bool Defence (AttackProperty attpropety){
		return false;
	}
}
