/*
 * Enemy AI for a bomber that lobs bombs and steps forward or back along ledges. Each frame Update
 * runs the base update and stops if the enemy is dead. It then checks ledges, reads range, picks a
 * mind-FSM option, and turns the current mind state into a logic-FSM event through the shared pre-
 * and post-processing. For the Shooter role, SetType must come before Shoot, because Shoot spawns
 * nothing while shotflag is still -1.
 */
using UnityEngine;
using EasyMotion2D;

public class BomberAI :EnemyAI, Shooter{
	public GameObject bombshot;
	public GameObject bomb3shot;



	protected Vector3 targetPosition;
	protected bool shot;
	/// <summary>
	/// The shot type used by Shoot. It is -1 until SetType is called; 1 and 2 pick a prefab, and
	/// any other value makes Shoot do nothing.
	/// </summary>
	protected int shotflag = -1;

	public GameObject moveHelperObject_front;
	public GameObject moveHelperObject_back;

	private EnemyMoveHelper moveHelper_front;
	private EnemyMoveHelper moveHelper_back;

	// Use this for initialization
	void Start () {
		shotflag = -1;
		shot = true;
		// Both move helpers must be assigned, because EdgeCheck and DoAction read them every
		// frame.
		moveHelper_front = moveHelperObject_front.GetComponent<EnemyMoveHelper>();
		moveHelper_back = moveHelperObject_back.GetComponent<EnemyMoveHelper>();
		base.Start();
		CommonArcherDifficultSetting();

	}
	
	// Update is called once per frame
	void Update (){
		base.Update();
		
		if(DeadCheck())
			return;

		StopRunToAttack(range3, rangeAttackAngle/2);
		EdgeCheck();
		CommonRangeCheck();
		ActionChose();
		DoAction();
	}

	protected void EdgeCheck(){
		// Only movement states are interrupted. A blocked or dead-end front while standing or
		// attacking is left alone.
		if(logicFSM.ActiveStateName == "ground run" ||
		   logicFSM.ActiveStateName == "free run" ||
		   logicFSM.ActiveStateName == "move" ||
		   logicFSM.ActiveStateName == "move free"
		   ){
			if(!moveHelper_front.canMove || moveHelper_front.deadend){
				Action_Common(BasicAIAction.Stand, true,false, "Free", false, "Free", null, null);
			}
		}
	}
	
	private void ActionChose(){
		if(mindFSM.ActiveStateName == "range 3"){
			//player close
			if(dis <= range2 && Mathf.Abs(angle) < rangeAttackAngle/2){
				MindFSMEvent("Option 1");
			}else{
				MindFSMEvent("Wait");
			}
		}else if(mindFSM.ActiveStateName == "range 4"	//have to in the needed pos.
		         || mindFSM.ActiveStateName == "range 5"){
			// Uses Mathf.Abs(angle) here as range 3 does, so the melee cone is the same on both
			// sides.
			if(dis <= range3 && Mathf.Abs(angle) < meleeAttackAngle){
				// Melee is tried first when the player is close. Otherwise the ranged option is
				// chosen only if the angle fits the half cone, and if not the AI waits.
				MindFSMEvent("Option 2");
			}else if(Mathf.Abs(angle) < rangeAttackAngle/2){
				MindFSMEvent("Option 1");
			}else{//wait do nothing
				MindFSMEvent("Wait");
			}
		}
	}
	
	private void DoAction(){
		string state = mindFSM.ActiveStateName.Trim();
		
		// Checked before DoCommonActions and returns, so that call never sees this state.
		if(state.Equals("run close")){
			if(moveHelper_front.canMove && !moveHelper_front.deadend){
				Action_Common(BasicAIAction.Run, true,false, "Action", false, "Free", null, null);
			}else{
				//do nothing
				MindFSMEvent("Wait");
			}
			return;
		}
		if(DoCommonActions()){
			return;
		}
		
		if(state.Equals("knock")){
			Action_Common(BasicAIAction.MeleeAttack, true, true, "Action", false, "Wait", null, GetSkill("attack"));
		}else if(state.Equals("sa attack")){
			Action_Common(BasicAIAction.MeleeAttackSA, true, true, "Action", true, "Wait", "Attacked", GetSkill("sa attack"));
		}else if(state.Equals("shot")){
			Action_Bomber(BomberAction.NormalShot, true,false, "Action", false, "Wait", null, GetSkill("shot"));
		}else if(state.Equals("rapid shot")){
			Action_Bomber(BomberAction.RapidShot, true,false, "Action", false, "Wait", null, GetSkill("rapidshot"));
		}else if(state.Equals("move front")){
			// Prefers the requested direction, falls back to the other one, and stands with
			// NextStep when both sides are blocked.
			if(moveHelper_front.canMove && !moveHelper_front.deadend){
				Action_Bomber(BomberAction.MoveFront, true,false, "Action", false, "Wait", null, GetSkill("move"));
			}else if(moveHelper_back.canMove && !moveHelper_back.deadend){
				Action_Bomber(BomberAction.MoveBack, true,false, "Action", false, "Wait", null, GetSkill("move"));
			}else{
				Action_Common(BasicAIAction.Stand, true,false, "NextStep", false, "Free", null, null);
			}
		}else if(state.Equals("move back")){
			if(moveHelper_back.canMove && !moveHelper_back.deadend){
				Action_Bomber(BomberAction.MoveBack, true,false, "Action", false, "Wait", null, GetSkill("move"));
			}else if(moveHelper_front.canMove && !moveHelper_front.deadend){
				Action_Bomber(BomberAction.MoveFront, true,false, "Action", false, "Wait", null, GetSkill("move"));
			}else{
				Action_Common(BasicAIAction.Stand, true,false, "NextStep", false, "Free", null, null);
			}
		}
	}
	
	public enum BomberAction{
		NormalShot,
		RapidShot,
		MoveFront,
		MoveBack
	}
	
	public bool Action_Bomber(BomberAction action, bool turnToPlayer, bool forceTurn, string successEvent, bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd){
		bool actionSuccessed = false;
		// When pre-processing rejects the action, nothing else runs, including the follow-up
		// processing.
		if(!ActionPreProcess(turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent)){
			return false;
		}
		
		switch(action){
		case BomberAction.NormalShot:
			// Shots need atkable and ground. initShot records the target before the logic event
			// fires.
			if(atkable && space.Equals("ground")){
				initShot();
				LogicFSMEvent("Atk_Shot");
				actionSuccessed = true;
			}
			break;
		case BomberAction.RapidShot:
			if(atkable && space.Equals("ground")){
				initShot();
				LogicFSMEvent("Atk_3Shoot");
				actionSuccessed = true;
			}
			break;
		case BomberAction.MoveFront:
			if(space.Equals("ground")){
				LogicFSMEvent("MoveFront");
				actionSuccessed = true;
			}
			break;
		case BomberAction.MoveBack:
			if(space.Equals("ground")){
				LogicFSMEvent("MoveBack");
				actionSuccessed = true;
			}
			break;
		}
		
		// Runs whether or not a case succeeded, and is given the result together with both event
		// names.
		ActionFollowProcess(actionSuccessed, cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);
		
		return actionSuccessed;
	}

	public override bool Defence(AttackProperty attpropety){
		return CommonDefence (attpropety);
	}

	//type 1, normal
	//type 2, 3 shots for one time
	public void SetType(int type){
		shotflag = type;
	}
	public void Shoot(){
		if(shotflag == 1){
			
			// Spawns 2 units above the bomber with a z 0.1 larger.
			GameObject bomb = CreateGameObject(bombshot,
			                                   new Vector3(transform.position.x, transform.position.y + 2f, transform.position.z + 0.1f), new Quaternion());
			SetBomb(bomb);
		}else if(shotflag == 2){
			
			GameObject bomb = CreateGameObject(bomb3shot,
			                                   new Vector3(transform.position.x, transform.position.y + 2f, transform.position.z + 0.1f), new Quaternion());
			SetBomb(bomb);
		}
	}

	private void SetBomb(GameObject bomb){
		// Aims at the position stored by initShot, not the player's current position, and credits
		// the bomb's attack to this bomber.
		bomb.GetComponent<Projectile>().initProjectile(bomb.transform.position, targetPosition, enemyController.movement.direction.x);
		bomb.GetComponentInChildren<AttackProperty>().father = gameObject;
	}

	private void initShot(){
		shot = false;
		targetPosition = player.transform.position;
	}

}
