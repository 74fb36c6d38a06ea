/*
 * Runs a two-phase boss. Each frame the current phase is copied into both FSMs' "Phase" ints and
 * the angry effect is hidden at zero HP; after the dead check, falling to p2life of max HP arms
 * phase 2. The switch itself waits until RangeCheck finds the mind FSM in "free handle" with the
 * boss on ground, where it sends "Transform" and sets currentPhase. RangeCheck replaces the common
 * range check with five x-distance bands, ActionChose and DoAction turn states into Action_Daocha
 * calls, and Defence counts hits taken while blocking.
 */
using UnityEngine;

public class DaochaAI : EnemyAI {
	
	public enum DaochaAction{
		Close,				// 0
		JumpAttack,		// 1
		RangeAttack,			// 2
		SwordAttack,		// 3
		MeleeAttack,	// 4
		Ultimate,		// 5
		Block,		// 6
	}

	/// <summary>
	/// Shown once phase 2 is armed; hidden on reset and at zero HP.
	/// </summary>
	public GameObject angryEffect;
	/// <summary>
	/// Fraction of max HP at or below which phase 2 is armed: with MaxHp 200 and the default 0.5,
	/// curHp 100 arms it.
	/// </summary>
	public float p2life = 0.5f;
	/// <summary>
	/// Set to 2 as soon as HP drops, while currentPhase follows only once the transform is sent.
	/// The gap holds the switch until the mind FSM reaches "free handle" on ground.
	/// </summary>
	private int activePhase;
	
	/// <summary>
	/// Hits absorbed in the current block; reset whenever a block starts.
	/// </summary>
	private int defenceCount;

	
	// Use this for initialization
	void Start () {
		base.Start();
		
		currentPhase =	1;
		activePhase = 	1;
		defenceCount = 	0;

		logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
		mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
		GlobalSystemData.SetActiveRecursively(angryEffect, false);
		CommonBossDifficultSetting();
	}
	
	void OnEnable()
	{		
		currentPhase =	1;
		activePhase = 	1;
		defenceCount = 	0;
		
		GlobalSystemData.SetActiveRecursively(angryEffect, false);
		
		// Unity runs OnEnable before Start on the first enable, so the FSM writes are skipped
		// while either reference is null, and Start does them instead.
		if(logicFSM != null && mindFSM != null)
		{
			logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
			mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
			CommonBossDifficultSetting();
		}
	}
	
	// Update is called once per frame
	void Update () {
		base.Update();
		logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
		mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;

		if(enemy.curHp <= 0)
		{
			GlobalSystemData.SetActiveRecursively(angryEffect, false);
		}
		

		
		if(DeadCheck())
		{
			return;
		}
		
		float lifePercentage = ((float)enemy.curHp) / ((float)enemy.MaxHp);
		if(lifePercentage <= p2life && activePhase < 2)
		{
			GlobalSystemData.SetActiveRecursively(angryEffect, true);
			activePhase = 2;
		}

		StopRunToAttack(range3, meleeAttackAngle);
		RangeCheck();
		ActionChose();
		DoAction();
	}
	
	void RangeCheck()
    {
		if(mindFSM.ActiveStateName == "free handle")
		{
			// Transform takes priority over every range band but happens only on ground. It also
			// sets the "range attack" cooldown to 2, and jump attack, range attack, sword attack
			// and jump away all share that cooldown.
			if(activePhase == 2 && currentPhase < 2 && space.Equals("ground"))
			{
				LogicFSMEvent("Transform");
				MindFSMEvent("Action");
				currentPhase = 2;
				GetSkill("range attack").cooldown = 2;
			}
			else if(Mathf.Abs(x) > range1)
			{
				// The bands assume range1 > range2 > range3 > range4. With 10, 6, 3 and 1, |x| = 4
				// gives Option 3 and |x| = 1 gives Option 5.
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

	
	void ActionChose()
	{
		if(mindFSM.ActiveStateName == "range 4")
		{
			if((dis <= range3 && Mathf.Abs(angle) < meleeAttackAngle) 
			   || Mathf.Abs(y) < 2.0f)
			{
				MindFSMEvent("Option 1");
			}
			else
			{
				MindFSMEvent("Option 2");
			}
			
		}
		else if(mindFSM.ActiveStateName == "range 5")
		{
			if((dis <= range3 && Mathf.Abs(angle) < meleeAttackAngle) 
			   || Mathf.Abs(y) < 2.0f)
			{
				MindFSMEvent("Option 1");
			}
			else
			{
				MindFSMEvent("Option 2");
			}
		}
	}
	void DoAction()
	{
		string actName = mindFSM.ActiveStateName.Trim();

		// These two states are matched before DoCommonActions, so the common handlers never see
		// them.
		if(actName.Equals("run close"))
		{
			Action_Daocha(DaochaAction.Close,
                true, true, "Action",
                false, "Wait", null,
				null);
			return;
		}
		else if(actName.Equals("block"))
		{
			Action_Daocha(DaochaAction.Block,
               true, true, "Action",
               true, "Stand", "Attacked",
				GetSkill("block"));
			return;
		}
		
		if(DoCommonActions())
		{
			return;
		}
		else if( actName.Equals("sa attack"))
		{			
			// Both "sa attack" and "ultimate" start Ultimate; only this path forces a turn and
			// runs as a mode action.
			Action_Daocha(DaochaAction.Ultimate,
                true, true, "Action",
                true, "Wait", "Attacked",
				GetSkill("ultimate"));
		}
		else if( actName.Equals("jump attack"))
		{
			Action_Daocha(DaochaAction.JumpAttack,
                true, false, "Action",
                false, "NextStep", null,
				GetSkill("range attack"));
		}
		else if(actName.Equals("range attack"))
		{

			Action_Daocha(DaochaAction.RangeAttack,
                true, false, "Action",
                false, "NextStep", null,
				GetSkill("range attack"));
		}
		else if(actName.Equals("swordattack"))
		{
			
			Action_Daocha(DaochaAction.SwordAttack,
                true, false, "Action",
                false, "NextStep", null,
				GetSkill("range attack"));
		}
		else if(actName.Equals("melee attack"))
		{
			Action_Daocha(DaochaAction.MeleeAttack,
                true, false, "Action",
                false, "Wait", null,
				GetSkill("attack"));
		}
		else if(actName.Equals("ultimate"))
		{
			Action_Daocha(DaochaAction.Ultimate,
                true, false, "Action",
                false, "Wait", null,
				GetSkill("ultimate"));
		}
		else if(actName.Equals("jump away"))
		{
			Action_Daocha(DaochaAction.JumpAttack,
                true, false, "Action",
                false, "Block", null,
				GetSkill("range attack"));
		}
	}
	
	public bool Action_Daocha(DaochaAction action,
	                          bool turnToPlayer, bool forceTurn, 
	                          string successEvent, bool modeAction, 
	                          string freeFailedEvent, string modeFailedEvent,
	                         	SkillCD cd)
	{
		bool result = false;
		
		if(!ActionPreProcess(turnToPlayer,forceTurn,cd,modeAction,freeFailedEvent,modeFailedEvent))
		{
			return false;
		}
		
		switch(action)
		{
		case DaochaAction.Close:
			// In phase 1 the boss runs only if moveable, on ground and not already in a run state,
			// so Run is not sent again mid-run. In phase 2 it dashes with no checks.
			if(currentPhase == 1)
			{
				if(moveable && space.Equals("ground") 
				   && logicFSM.ActiveStateName != "ground run" 
				   && logicFSM.ActiveStateName != "free run")
				{
					LogicFSMEvent("Run");
					result = true;
				}
			}
			else
			{
				LogicFSMEvent("DashFront");
				result = true;
			}
			break;			
		case DaochaAction.Block:
			// Blocking is a phase 1 move only.
			if(currentPhase == 1 && space.Equals("ground"))
			{
				defenceCount = 0;
				LogicFSMEvent("Block");
				result = true;
			}
			break;			
		case DaochaAction.JumpAttack:
			if(space.Equals("ground"))
			{
				LogicFSMEvent("JumpAttack");
				result = true;
			}
			break;
		case DaochaAction.RangeAttack:
			if(space.Equals("ground"))
			{
				LogicFSMEvent("RushAttack");
				result = true;
			}
			break;
		case DaochaAction.SwordAttack:
			if(space.Equals("ground"))
			{
				LogicFSMEvent("SwordAttack");
				result = true;
			}
			break;
		case DaochaAction.MeleeAttack:
			if(space.Equals("ground"))
			{
				LogicFSMEvent("MeleeAttack");
				result = true;
			}
			break;
		case DaochaAction.Ultimate:
			if(space.Equals("ground"))
			{
				LogicFSMEvent("Ultimate");
				result = true;
			}
			break;
		}
		
		ActionFollowProcess(result,cd,successEvent,modeAction,freeFailedEvent,modeFailedEvent);
		
		return result;
	}
	
	public override bool Defence (AttackProperty attpropety)
	{
		//check block
		if(logicFSM.ActiveStateName == "block"
		   && enemyController.IsFaceTarget(attpropety.father))
		{
			// While the logic FSM is in "block" and the boss faces the attacker, every hit is
			// absorbed, and the second and later hits also send "BlockAttack". For example, the
			// first hit makes the count 1 with no counter, and the second makes it 2 and counters.
			defenceCount++;
			if(defenceCount > 1)
			{
				LogicFSMEvent("BlockAttack");
			}			
			return true;
		}
		
		if(CommonDefence(attpropety))
		{
			return true;
		}
		return false;
	}
}
