/*
 * Drives a two-phase boss through two state machines, logicFSM and mindFSM. Each frame Update
 * writes the active phase into both, handles death and the anger effect, and ends run states at
 * set distances. RangeCheck then picks a decision option from the horizontal distance, and
 * DoAction turns the mind machine's current state into an action. Action_LadyBai gates each action
 * through ActionPreProcess, sends the matching event to the logic machine when its conditions
 * hold, and reports the result to ActionFollowProcess. Phase 2 starts once, through a transform
 * action that raises attack power.
 */
using UnityEngine;

public class LadyBaiAI : EnemyAI 
{
	public enum LadyBaiAction :int
	{
		Shot,
		Lighting,
		RunAway,
		Transform,
		DashFront,
		DashBack
	}

	/// <summary>
	/// Latch so the anger effect is switched on only once per life.
	/// </summary>
	private bool p2 = false;

	private EnemyMoveHelper moveHelper;

	public GameObject smoke;

	public GameObject angryEffect;

	/// <summary>
	/// Fraction of max HP at or below which the anger effect appears; with 0.5 and 1000 max HP, it
	/// shows from 500 HP down.
	/// </summary>
	public float p2life = 0.5f;
	
	/// <summary>
	/// The phase the machines are told about; it stays behind currentPhase until RangeCheck
	/// performs the transform.
	/// </summary>
	private int activePhase = 1;

	private void Start()
	{
		base.Start();
		activePhase = 1;
		currentPhase = 1;
		moveHelper = (EnemyMoveHelper)GetComponentInChildren(typeof(EnemyMoveHelper));

		GlobalSystemData.SetActiveRecursively(angryEffect, false);

		CommonBossDifficultSetting();
	}

	/// <summary>
	/// Resets the phase for a reused boss, and touches the machine variables and difficulty only
	/// when both machines already exist.
	/// </summary>
	private void OnEnable()
	{
		activePhase = 1;
		currentPhase = 1;
		p2 = false;
		GlobalSystemData.SetActiveRecursively(angryEffect, false);
		if(logicFSM != null && mindFSM != null)
		{
			logicFSM.FsmVariables.GetFsmInt("Phase").Value = activePhase;
			mindFSM.FsmVariables.GetFsmInt("Phase").Value = activePhase;
			CommonBossDifficultSetting();
		}
		GlobalSystemData.SetActiveRecursively(smoke, true);
	}

	private void Update() 
	{ 	
		base.Update();
		// Written every frame so the machines see the current phase, including right after a
		// transform.
		logicFSM.FsmVariables.GetFsmInt("Phase").Value = activePhase;
		mindFSM.FsmVariables.GetFsmInt("Phase").Value = activePhase;

		// Effects are turned off before DeadCheck returns, so they clear on the frame HP drops to
		// zero.
		if(enemy.curHp <= 0) {
			GlobalSystemData.SetActiveRecursively(smoke, false);
			GlobalSystemData.SetActiveRecursively(angryEffect, false);
		}

		if(DeadCheck())
		{
			return;
		}

		// Casting both to float avoids integer division, which would make the ratio 0 for any HP
		// below max.
		float percent = (float)(enemy.curHp) / (float)(enemy.MaxHp);
		if(percent <= p2life && !p2)
		{
			GlobalSystemData.SetActiveRecursively(angryEffect, true);
			p2 = true;
		}
		// Ends an approach once within range2 and a retreat once at least range3 away, handing
		// control back to Free.
		if (logicFSM.ActiveStateName == "ground run")
		{
			if(dis <= range2)
			{
				Action_Common(BasicAIAction.Stand, true, false, "Stand", false, "Free", null, null);
			}
		} 
		else if(logicFSM.ActiveStateName == "run away")
		{
			if(dis >= range3) 
			{
				Action_Common(BasicAIAction.Stand, true, false, "Stand", false, "Free", null, null);
			}
		}
		
		RangeCheck();

		ActionChose();

		DoAction();
	}


	private void RangeCheck()
	{
		if (mindFSM.ActiveStateName == "free handle")
		{
			// The transform runs only from free handle and only once, since activePhase becomes 2;
			// the return skips the distance choice for this frame.
			if(currentPhase == 2 && activePhase == 1)
			{
				Action_LadyBai(LadyBaiAction.Transform, true, true, "Action", false, "Wait", null, null);
				activePhase = 2;
				enemy.attackpower *= 1.5f;
				return;
			}
			// Options follow bands of |x|; with ranges 12, 8, 4 and 2, an |x| of 5 lands in Option
			// 3.
			if(Mathf.Abs(x) > range1) 
			{
				MindFSMEvent("Option 1");
			} 
			else if(Mathf.Abs(x) <= range1 && Mathf.Abs(x) > range2)
			{
				MindFSMEvent("Option 2");
			}
			else if(Mathf.Abs(x) <= range2 && Mathf.Abs(x) > range3)
			{
				MindFSMEvent("Option 3");
			}
			else if(Mathf.Abs(x) <= range3 && Mathf.Abs(x) > range4)
			{
				MindFSMEvent("Option 4");
			}
			else
			{
				MindFSMEvent("Option 5");
			}
		}
	}

	private void ActionChose()
	{
		   
	}

	private void DoAction()
	{
		string StateName = mindFSM.ActiveStateName.Trim();
		// Dash states are handled before DoCommonActions so they are not pre-empted, and at a dead
		// end a back dash turns into a front dash.
		if(StateName.Equals("dash back")) {
			if(moveHelper.deadend)
			{
				Action_LadyBai(LadyBaiAction.DashFront, true, true, "Action", true, "Wait", "Attacked", GetSkill("dash"));
			}
			else
			{
				Action_LadyBai(LadyBaiAction.DashBack, true, true, "Action", true, "Wait", "Attacked", GetSkill("dash"));
			}
			return;
		}
		else if(StateName.Equals("dash front"))
		{
			Action_LadyBai(LadyBaiAction.DashFront, true, true, "Action", true, "Wait", "Attacked", GetSkill("dash"));
			return;
		}

		if(DoCommonActions())
			return;

		if(StateName.Equals("melee"))
		{
			// The melee state is served by the Lighting action, the same as the lighting state.
			Action_LadyBai(LadyBaiAction.Lighting, true, false, "Action", false, "Wait", null, GetSkill("lighting"));
		}
		else if(StateName.Equals("shock") || StateName.Equals("sa attack")) 
		{
			Action_Common(BasicAIAction.MeleeAttackSA, true, true, "Action", true, "Wait", "Attacked", GetSkill("shock"));
		}  
		else if(StateName.Equals("shot"))
		{
			Action_LadyBai(LadyBaiAction.Shot, true, false, "Action", false, "NextStep", null, GetSkill("shot"));
		}
		else if (StateName.Equals("lighting"))
		{
			Action_LadyBai(LadyBaiAction.Lighting, true, false, "Action", false, "Wait", null, GetSkill("lighting"));
		}
		else if (StateName.Equals("run away"))
		{
			// With nowhere left to run, the mind machine is advanced instead of a retreat being
			// started.
			if(moveHelper.deadend)
			{
				MindFSMEvent("NextStep");
			}
			else
			{
				Action_LadyBai(LadyBaiAction.RunAway, true, false, "Action", false, "Wait", null, null);
			}
		}
	}

	public bool Action_LadyBai(LadyBaiAction action, bool turnToPlayer, bool forceTurn, string successEvent,
		                   bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd)
	{
		bool result = false;
		// When ActionPreProcess rejects the action, the method returns at once and
		// ActionFollowProcess is skipped.
		if(!ActionPreProcess(turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent))
		{
			return false;
		}
		switch(action)
		{
		case LadyBaiAction.DashBack:
			LogicFSMEvent("DashBack");
			result = true;
			break;
		case LadyBaiAction.DashFront:
			LogicFSMEvent("DashFront");
			result = true;
			break;
		case LadyBaiAction.Shot:
			if(atkable && space.Equals("ground"))
			{
				LogicFSMEvent("Shot");
				result = true;
			}
			break;
		case LadyBaiAction.Lighting:
			if(atkable && space.Equals("ground"))
			{
				LogicFSMEvent("Lighting");
				result = true;
			}
			break;
		case LadyBaiAction.RunAway:
			if(moveable && space.Equals("ground"))
			{
				LogicFSMEvent("RunAway");
				result = true;
			}
			break;
		case LadyBaiAction.Transform:
			if(space.Equals("ground"))
			{
				LogicFSMEvent("P1-P2");
				result = true;
			}
			break;
		}
		// Called with result whether or not an event was sent, so an unmet condition such as being
		// off the ground still goes through with the failed-event names.
		ActionFollowProcess(result, cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);

		return result;
	}

	public override bool Defence(AttackProperty attpropety)
	{
		return CommonDefence(attpropety);
	}
}
