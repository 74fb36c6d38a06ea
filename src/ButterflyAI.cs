/*
 * Boss AI that dashes, blinks and attacks both on the ground and in the air. OnEnable resets it to
 * phase 1 each time it is enabled. Update moves it to phase 2 at p2life health and shows
 * angryEffect. The per-frame chain picks mind-FSM options from distance and angle, and DoAction
 * turns the mind state into a logic event.
 */
using UnityEngine;
using EasyMotion2D;

public class ButterflyAI : EnemyAI{

	public enum ButterflyAction{
		DashBack,
		DashFront,
		BlinkAttack,
		Tiaokong,
		Ultimate
	}

	public GameObject angryEffect;
	public float p2life = 0.5f;
	// Use this for initialization
	void Start () {
		base.Start();
		GlobalSystemData.SetActiveRecursively(angryEffect, false);
		
		CommonBossDifficultSetting();
	}
	
	void OnEnable(){
		currentPhase = 1;
		GlobalSystemData.SetActiveRecursively(angryEffect, false);
		
		// Either FSM field can still be null on an early enable. In that case only the local phase
		// and the effect are reset, and the difficulty setting is left to Start.
		if(logicFSM != null && mindFSM != null){
			logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
			mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
			
			CommonBossDifficultSetting();
		}
	}
	
	// Update is called once per frame
	void Update () {
		base.Update();
		
		// Hides the effect but does not return. DeadCheck below decides whether the frame stops.
		if(enemy.curHp <= 0){
			GlobalSystemData.SetActiveRecursively(angryEffect, false);
		}
		
		if(DeadCheck())
			return;
		
		float life = (float)enemy.curHp / (float)enemy.MaxHp;
		// A one-way switch. For example, MaxHp 300 and curHp 150 give 0.5 and enter phase 2. The
		// FSMs receive currentPhase only in OnEnable, not here.
		if(life <= p2life && currentPhase < 2){
			//angry
			GlobalSystemData.SetActiveRecursively(angryEffect, true);
			currentPhase = 2;
			//AI 行为改变

		}
		

		StopRunToAttack(range3, meleeAttackAngle);
		CommonRangeCheck();
		ActionChose();
		DoAction();
	}
	
	private void ActionChose(){
		if(mindFSM.ActiveStateName == "range 4"){
			// Both ranges use the same test. && binds before ||, so a vertical gap under 2 on its
			// own selects Option 1.
			if(dis <= range3 && Mathf.Abs(angle) < meleeAttackAngle || (Mathf.Abs(y) < 2)){
				MindFSMEvent("Option 1");
			}else{
				MindFSMEvent("Option 2");
			}
		}else if(mindFSM.ActiveStateName == "range 5"){
			if(dis <= range3 && Mathf.Abs(angle) < meleeAttackAngle || (Mathf.Abs(y) < 2) ){
				MindFSMEvent("Option 1");
			}else{
				MindFSMEvent("Option 2");
			}
		}
		
	}
	
	private void DoAction(){

		string state = mindFSM.ActiveStateName.Trim();

		// Dash states are handled before DoCommonActions and return. In the air they use the dash
		// air cooldown without turning; on the ground they force a turn toward the player.
		if(state.Equals("dash back")){
			if(space.Equals("air")){
				Action_Butterfly(ButterflyAction.DashBack, false, false, "Action", true, "Stand", "Attacked", GetSkill("dash air"));
			}else{
				Action_Butterfly(ButterflyAction.DashBack, true,true, "Action", true, "Stand", "Attacked", GetSkill("dash"));
			}
			return;
		}else if(state == "dash front"){
			if(space.Equals("air")){
				Action_Butterfly(ButterflyAction.DashFront, false, false, "Action", true, "Stand", "Attacked", GetSkill("dash air"));
			}else{
				Action_Butterfly(ButterflyAction.DashFront, true,true, "Action", true, "Stand", "Attacked", GetSkill("dash"));
			}
			return;
		}
		
		if(DoCommonActions()){
			return;
		}

		if(state.Equals("melee attack")){
			Action_Common(BasicAIAction.MeleeAttack, true, true, "Action", false, "Stand", null, GetSkill("attack"));
		}else if(state.Equals("sa attack")){
			// An SA attack in the air becomes a blink attack with its own cooldown key.
			if(space.Equals("air")){
				Action_Butterfly(ButterflyAction.BlinkAttack, false, false, "Action", true, "Stand", "Attacked", GetSkill("sa attack air"));
			}else{
				Action_Common(BasicAIAction.MeleeAttackSA, true, true, "Action", true, "Stand", "Attacked", GetSkill("sa attack"));
			}
		}else if(state.Equals("tiaokong")){
			Action_Butterfly(ButterflyAction.Tiaokong, true, true, "Action", false, "Wait", null, GetSkill("tiaokong"));
		}else if(state.Equals("blink attack")){
			Action_Butterfly(ButterflyAction.BlinkAttack, true, true, "Action", false, "NextStep", null, GetSkill("blink attack"));
		}else if(state.Equals("ultimate")){
			Action_Butterfly(ButterflyAction.Ultimate, true, true, "Action", false, "NextStep", null, GetSkill("ultimate"));
		}
		
		
	}
	

	public bool Action_Butterfly(ButterflyAction action, bool turnToPlayer, bool forceTurn, string successEvent, bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd){
		bool actionSuccessed = false;
		
		if(!ActionPreProcess(turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent)){
			return false;
		}
		
		bool playerOnGround = DataManager.Instance.player.playerObject.GetComponentInChildren<MoveHelper>().isGround;

		switch(action){
		// The dash and blink cases succeed in any space after forcing a turn toward the player.
		// Only the last two cases need ground.
		case ButterflyAction.DashBack:
			ForceTurnToPlayer();
			LogicFSMEvent("DashBack");
			actionSuccessed = true;
			break;
		case ButterflyAction.DashFront:
			ForceTurnToPlayer();
			LogicFSMEvent("DashFront");
			actionSuccessed = true;
			break;
		case ButterflyAction.BlinkAttack:
			ForceTurnToPlayer();
			LogicFSMEvent("Atk_Blink");
			actionSuccessed = true;
			break;
		case ButterflyAction.Tiaokong:
			if(space.Equals("ground")){
				LogicFSMEvent("Tiaokong");
				actionSuccessed = true;
			}
			break;
		case ButterflyAction.Ultimate:
			if(space.Equals("ground")){
				LogicFSMEvent("Ultimate");
				actionSuccessed = true;
			}
			break;
		}
		
		ActionFollowProcess(actionSuccessed, cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);
		
		return actionSuccessed;
	}

	public override bool Defence (AttackProperty attpropety){
		return CommonDefence (attpropety);
	}
}
