/*
 * Picks and starts attacks for a melee enemy each frame. After the dead check it runs the range
 * steps, then ActionChose resolves range states and "jump close" into options, and DoAction maps
 * the mind FSM's state name to a common attack or to the one custom MeleeAttack2. Unlike the boss
 * scripts, common actions are tried before the state name is read.
 */
using UnityEngine;

public class DaoJiAI : EnemyAI {

	public enum DaoJiAction{
		MeleeAttack2,				// 0
	}

	void Update () {
		base.Update();
		
		if(DeadCheck())
		{
			return;
		}
		StopRunToAttack(range3, meleeAttackAngle);
		CommonRangeCheck();
		ActionChose();
		DoAction();
	}
	
	void ActionChose()
	{
		
		if(mindFSM.ActiveStateName == "range 2")
		{
			// Ranges 2 and 3 take Option 1 only when the angle to the player is within ±20.
			if(Mathf.Abs(angle) < 20.0f)
			{
				MindFSMEvent("Option 1");
			}
			else
			{
				MindFSMEvent("Option 2");
			}
		}
		else if(mindFSM.ActiveStateName == "range 3")
		{
			if(Mathf.Abs(angle) < 20.0f)
			{
				MindFSMEvent("Option 1");
			}
			else
			{
				MindFSMEvent("Option 2");
			}
		}
		else if(mindFSM.ActiveStateName == "range 4")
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
		}else if(mindFSM.ActiveStateName == "range 5")
		{
			// Range 5 uses a looser test than range 4: any distance up to range4, whatever the
			// angle, or being nearly level.
			if((dis <= range4) 
			   || Mathf.Abs(y) < 2.0f)
			{
				MindFSMEvent("Option 1");
			}
			else
			{
				MindFSMEvent("Option 2");
			}	
		}
		// This is a separate if, not part of the chain above, so it checks the state again after
		// those events. With the player below (y < 0) it waits while the player is airborne and
		// takes Option 2 once the player is grounded. With the player above it takes Option 1, and
		// at y exactly 0 it sends nothing.
		if(mindFSM.ActiveStateName == "jump close")
		{
			if(y < 0)
			{	
				if(!player.GetComponentInChildren<MoveHelper>().isGround)
				{
					MindFSMEvent("Wait");
				}
				else
				{
					MindFSMEvent("Option 2");
				}
			}
			else if(y > 0)
			{
				MindFSMEvent("Option 1");
			}
		}
	}
	void DoAction()
	{

		if(DoCommonActions())
		{
			return;
		}

		string actName = mindFSM.ActiveStateName.Trim();

		 if( actName.Equals("melee attack"))
		 {
			Action_Common(BasicAIAction.MeleeAttack, 
	                true, false, "Action",
	                false, "NextStep", null,
					GetSkill("melee1"));
		}
		else if( actName.Equals("melee attack 2"))
		{
			Action_DaoJi(DaoJiAction.MeleeAttack2,
                true, false, "Action", 
                false, "NextStep", null,
				GetSkill("melee2"));
		}
		else if( actName.Equals("range attack"))
		{
			Action_Common(BasicAIAction.RangeAttack, 
                true, false, "Action",
                false, "NextStep", null,
				GetSkill("rangeattack"));
		}
		else if( actName.Equals("sa attack"))
		{
			Action_Common(BasicAIAction.MeleeAttackSA, 
                true, true, "Action", 
                true, "Wait", "Attacked",
				GetSkill("saattack"));
		}
	}
	
	public bool Action_DaoJi(DaoJiAction action,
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
		case DaoJiAction.MeleeAttack2:
			// MeleeAttack2 needs atkable and ground; otherwise result stays false and
			// ActionFollowProcess gets the failure.
			if( atkable  && space.Equals("ground"))
			{
				LogicFSMEvent("MeleeAttack2");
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
