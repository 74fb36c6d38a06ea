/*
 * Runs a stationary boss on top of EnemyAI. Each frame it holds the enemy in place, runs the base
 * update and publishes currentPhase to the logic FSM. While the boss hangs, it triggers explosions
 * on death and at health thresholds; otherwise it alternates two attack options and dispatches
 * mind states to the common or its own attack actions. Any hit taken while hanging counts as
 * defended.
 */
using UnityEngine;

public class EvilCocoonAI : EnemyAI {

	public enum EvilCocoonAction
	{
	    Attack1 = 0,
	    Attack2 = 1
	}
	
	/// <summary>
	/// Health fractions at which phases 2 and 3 begin, compared against curHp / MaxHp.
	/// </summary>
	public float p2life = 0.66f;
	public float p3life = 0.33f;
	/// <summary>
	/// Alternates between 1 and 2 to pick the next option in "free handle".
	/// </summary>
	private int step = 1;

	// Use this for initialization
	void Start () {
		// The base setup runs first, then restore and counter are switched off, overriding the
		// difficulty settings.
		base.Start();
		currentPhase = 1;
		restoreMode = false;
		counterMode = false;
		step = 1;
	}

	// Update is called once per frame
	void Update () {
		//keep enemy stand on ground
		enemyController.MakeStay();
		base.Update();
		//send current phase to enemy logic FSM
		logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
		
		// Death while hanging sends "Explode3"; the base dead branch handles only standing,
		// running and flying states.
		if(enemy.curHp <= 0 && logicFSM.ActiveStateName == "hang"){
			LogicFSMEvent("Explode3");
			MindFSMEvent("Action");
		}
		
		if(DeadCheck()) return;
		if(logicFSM.ActiveStateName == "hang")
		{
			// check phase
			float phaseBar = (float)enemy.curHp/ (float)enemy.MaxHp;
			if(phaseBar <= p2life  && currentPhase < 2)
			{
				currentPhase = 2;
				logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
				LogicFSMEvent("Explode1");
				MindFSMEvent("Action");
				return;
			}
			if(phaseBar <= p3life && currentPhase < 3) 
			{
				currentPhase = 3;
				logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
				LogicFSMEvent("Explode2");
				MindFSMEvent("Action");
				return;
			}
		}
		
		if(mindFSM.ActiveStateName == "free handle")
		{
			switch(step)
			{
				// Options alternate 1, 2, 1, 2 on each frame the mind FSM is in "free handle".
				case 1:MindFSMEvent("Option 1"); step++;break;
				case 2:MindFSMEvent("Option 2"); step=1;break;
			}
		}
		ActionChose();
		DoAction();
	}
	
	void ActionChose()
	{

	}
	
	void DoAction()
	{
		//if no matched action check do common basic actions 
		if(DoCommonActions())
		{
			return;
		}
		string curState = mindFSM.ActiveStateName.Trim();
		// attack1 
		if(curState.Equals("attack1"))
		{
			Action_EvilCocoon(EvilCocoonAction.Attack1, false, false, "Action", false, "Free", null, null);
		}
		// attack2 
		else if(curState.Equals("attack2"))
		{
			// Attack2 uses the "flurry" cooldown, and if it fails it sends "NextStep" instead of
			// "Free".
			Action_EvilCocoon(EvilCocoonAction.Attack2, false, false, "Action", false, "NextStep", null, GetSkill("flurry"));
		}
	}
	
	public bool Action_EvilCocoon(EvilCocoonAction action, bool turnToPlayer, bool forceTurn, string successEvent, bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd)
	{
		bool success = false;
		if(!ActionPreProcess(turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent))
		{
			return false;
		}
		switch(action)
		{
		case EvilCocoonAction.Attack1:
		if(logicFSM.ActiveStateName == "hang")
		{
			// In phase 3, the first attack plays as "Attack3".
			if(currentPhase == 3) LogicFSMEvent("Attack3");
			else LogicFSMEvent("Attack1");
			success = true;
		}
			break;
		case EvilCocoonAction.Attack2:
		if(logicFSM.ActiveStateName == "hang")
		{
			LogicFSMEvent("Attack2");
			success = true;
		}
			break;
		}
		ActionFollowProcess(success, cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);
		return success;
	}

	public override bool Defence(AttackProperty attpropety)
	{
		if(CommonDefence(attpropety))
		{
			return true;
		}
		// Hits taken while hanging count as defended whatever their type.
		if(logicFSM.ActiveStateName == "hang")
		{
			return true;
		}
		return false;
	}
}
