/*
 * Drives an elite enemy each frame through two PlayMaker state machines: a mind FSM that picks
 * what to do and a logic FSM that plays it. Update first answers the logic FSM's "atk check" state
 * and stops if dead. It then runs the shared range check, ActionChose to turn "range 4" and "range
 * 5" into an option, and DoAction to map the mind state's name onto an action. Dash, blink and
 * rush moves go through Action_DaggerElite, which picks its own event between ActionPreProcess and
 * ActionFollowProcess; the rest go to the shared common handlers.
 */
using UnityEngine;

public class DaggerEliteAI : EnemyAI {
	public enum DaggerEliteAction{
		DashBack,				// 0
		DashFront,			// 1
		BlinkAttack,		// 2
		BlinkAttackAir,		// 3
		BackRush,	// 4
		Blink,		// 5
		Rush,		// 6
	}

	// Use this for initialization
	void Start () {
		base.Start();
		CommonBossDifficultSetting();
	}
	
	// Update is called once per frame
	void Update () {
		base.Update();
		// This is answered before the dead check, so an "atk check" state gets a reply even on a
		// frame where DeadCheck returns: with |x| ≤ range3 and facing the player the attack
		// continues, otherwise the enemy stands.
		if(logicFSM.ActiveStateName == "atk check")
		{
			if(Mathf.Abs(x) <= range3 && enemyController.IsFacePlayer())
			{
				LogicFSMEvent("NextStep");
			}
			else
			{
				LogicFSMEvent("Stand");
			}
		}
		if(DeadCheck())
		{
			return;
		}
		// ActionChose and DoAction each read the mind FSM's active state name, so they run after
		// the range steps that send it events.
		StopRunToAttack(range3, meleeAttackAngle);
		CommonRangeCheck();
		ActionChose();
		DoAction();
	}

	void ActionChose()
	{
		if(mindFSM.ActiveStateName == "range 4")
		{
			// In range 4 and range 5 the same rule applies: close and inside the melee angle, or
			// nearly level (|y| < 2), takes Option 1.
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


		// Dashes are matched before DoCommonActions, so the common handlers never see these
		// states. In the air the dash neither turns nor forces a turn and uses the "dash air"
		// cooldown; on the ground it turns and uses "dash".
		if(actName.Equals("dash back"))
		{
			if(space.Equals("air"))
			{
				Action_DaggerElite(DaggerEliteAction.DashBack,
					false, false, "Action",
					true, "Stand", "Attacked",
					GetSkill("dash air"));
			}
			else
			{
				Action_DaggerElite(DaggerEliteAction.DashBack,
					true, true, "Action", 
			        true, "Stand", "Attacked",
					GetSkill("dash"));
			}
			return;
		}
		else if(actName == "dash front" )
		{
			if(space.Equals("air"))
			{
				Action_DaggerElite(DaggerEliteAction.DashFront,
					false, false, "Action",
					true, "Stand", "Attacked",
					GetSkill("dash air"));
			}
			else
			{
				Action_DaggerElite(DaggerEliteAction.DashFront,
					true, true, "Action", 
					true, "Stand", "Attacked",
					GetSkill("dash"));
			}
			return;
		}
		
		if(DoCommonActions())
		{
			return;
		}
		else if( actName.Equals("melee attack"))
		{
			Action_Common(BasicAIAction.MeleeAttack,
				true, true, "Action",
				false, "Stand", null,
			 	GetSkill("attack"));
		}
		else if( actName.Equals("sa attack"))
		{
			// In the air the super-armor attack becomes a blink attack on the "dash air" cooldown,
			// instead of the common SA melee.
			if(space.Equals("air"))
			{
				Action_DaggerElite(DaggerEliteAction.BlinkAttackAir,
					false, false, "Action",
			        true, "Stand", "Attacked",
					GetSkill("dash air"));
			}
			else
			{
				Action_Common(BasicAIAction.MeleeAttackSA,
	                true, true, "Action", 
		            true, "Stand", "Attacked",
					GetSkill("sa attack"));
			}
		}
		else if( actName.Equals("jump close"))
		{
			// No cooldown is passed, and a failure sends "Wait".
			Action_DaggerElite(DaggerEliteAction.Blink, 
                true, true, "Action", 
                false, "Wait", null,
				null);
		}
		else if( actName.Equals("blink attack"))
		{
			Action_DaggerElite(DaggerEliteAction.BlinkAttack, 
                true, true, "Action", 
                false, "NextStep", null,
				GetSkill("blink attack"));
		}
		else if( actName.Equals("backrush"))
		{
			// When airborne, backrush falls back to the air blink attack on the "sa attack"
			// cooldown.
			if(space.Equals("air"))
			{
				Action_DaggerElite(DaggerEliteAction.BlinkAttackAir,
					false, false, "Action",
					true, "Stand", "Attacked",
					GetSkill("sa attack"));
			}
			else
			{
				Action_DaggerElite(DaggerEliteAction.BackRush, 
	                true, true, "Action",
	                true, "Stand", "Attacked",
					GetSkill("backrush"));
			}
		}
		else if( actName.Equals("rush"))
		{
			Action_DaggerElite(DaggerEliteAction.Rush, 
                true, true, "Action",
                false, "NextStep", null,
				GetSkill("rush"));
		}
	}
	
	public bool Action_DaggerElite(DaggerEliteAction action,
	                          bool turnToPlayer, bool forceTurn, 
	                          string successEvent, bool modeAction, 
	                          string freeFailedEvent, string modeFailedEvent,
	                         	SkillCD cd)
	{
		bool result = false;
		
		// A failed pre-step returns false at once. ActionFollowProcess runs only for actions that
		// get past it, with result false when the case's own condition fails.
		if(!ActionPreProcess(turnToPlayer,forceTurn,cd,modeAction,freeFailedEvent,modeFailedEvent))
		{
			return false;
		}
		
		// This reads the player's MoveHelper, not this enemy's. Both ground blinks need the player
		// standing on ground as well as this enemy being moveable and on ground.
		bool isground = DataManager.Instance.player.playerObject.GetComponentInChildren<MoveHelper>().isGround;
		switch(action)
		{
		case DaggerEliteAction.DashBack:
			ForceTurnToPlayer();
			LogicFSMEvent("DashBack");
			result = true;
			break;
		case DaggerEliteAction.DashFront:
			ForceTurnToPlayer();
			LogicFSMEvent("DashFront");
			result = true;
			break;
		case DaggerEliteAction.Blink:
			if(isground && moveable && space.Equals("ground"))
			{
				LogicFSMEvent("BlinkToPlayer");
				result = true;
			}
			break;
		case DaggerEliteAction.BlinkAttack:
			if(isground && moveable && space.Equals("ground"))
			{
				ForceTurnToPlayer();
				LogicFSMEvent("Atk_Blink");
				result = true;
			}
			break;
		// The air blink reuses the ground version's "Atk_Blink" event and needs only this enemy to
		// be in the air.
		case DaggerEliteAction.BlinkAttackAir:
			if(space.Equals("air"))
			{
				ForceTurnToPlayer();
				LogicFSMEvent("Atk_Blink");
				result = true;
			}
			break;		
		case DaggerEliteAction.BackRush:
			if(moveable && space.Equals("ground"))
			{
				ForceTurnToPlayer();
				LogicFSMEvent("BackRush");
				result = true;
			}
			break;	
		// Like Blink, Rush sends its event without ForceTurnToPlayer.
		case DaggerEliteAction.Rush:
			if(moveable && space.Equals("ground"))
			{
				LogicFSMEvent("RushAtk");
				result = true;
			}
			break;		
		}
		
		ActionFollowProcess(result,cd,successEvent,modeAction,freeFailedEvent,modeFailedEvent);
		
		return result;
	}
	
	public override bool Defence (AttackProperty attpropety)
	{
		return CommonDefence(attpropety);
	}
}
