/*
 * Runs a shielded two-phase boss. Each frame it copies currentPhase into both FSMs and, at zero
 * HP, sends "Explode" and "Stun" until the logic FSM's "State" int reads 4. After the dead check
 * it cycles a shield: up after transTime seconds without it, down once the logic FSM clears its
 * "block" bool. Falling to p2life of max HP arms phase 2, which RangeCheck turns into a
 * "Transform" event; RangeCheck also picks a distance band, and DoAction maps "attack" states to
 * Action_Destroyer. While the shield is up, Defence absorbs every hit.
 */
using UnityEngine;

public class DestroyerAI : EnemyAI {
	public enum DestroyerAction{
		Attack1,				// 0
		Attack2,				// 1
		Attack3,				// 2
		Attack4,				// 3
		Attack5,				// 4
		Transform,				// 5
	}
	
	/// <summary>
	/// Receives "StartBattle" each time the shield goes up.
	/// </summary>
	public PlayMakerFSM summonBattle;
	public GameObject shield;
	/// <summary>
	/// Seconds the boss stays unshielded before the shield rises; the timer counts only while
	/// blocked is false.
	/// </summary>
	public float transTime;
	
	private int activePhase;
	/// <summary>
	/// Local copy of the logic FSM's "block" bool. This script sets both to true, but only the FSM
	/// clearing its bool lowers the shield.
	/// </summary>
	private bool blocked;
	private float blocktimer;
	public float p2life = 0.5f;
	// Use this for initialization
	void Start () {
		base.Start();
		currentPhase =	1;
		activePhase = 	1;
		logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
		mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
		CommonBossDifficultSetting();
	}
	
	/// <summary>
	/// Resets phase and shield state. Start does not touch blocked or blocktimer, so this is where
	/// they begin at false and 0. The shield animation is played outside the null guard that covers
	/// the FSM writes.
	/// </summary>
	void OnEnable()
	{		
		currentPhase =	1;
		activePhase = 	1;
		blocktimer = 0;
		blocked =false;
		shield.GetComponent<Animation>().Play("robot_glassshieldlow");
		if(logicFSM != null && mindFSM != null)
		{
			logicFSM.FsmVariables.GetFsmBool("block").Value = blocked;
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

		// This repeats every frame while the State int is not 4, before the dead check, so the
		// events keep going out until the FSM reaches that state.
		if(enemy.curHp <= 0 && logicFSM.FsmVariables.GetFsmInt("State").Value != 4)
		{
			LogicFSMEvent("Explode");
			MindFSMEvent("Stun");
		}

		if(DeadCheck())
		{
			return;
		}
		
		if(!blocked)
		{
			// For example, with transTime 5 the shield rises on the first frame the timer passes 5
			// seconds. The timer is then zeroed, so the next unshielded spell counts from 0.
			blocktimer += Time.deltaTime;
			if(blocktimer > transTime)
			{
				shield.GetComponent<Animation>().Play("robot_glassshieldback");
				blocked = true;
				logicFSM.FsmVariables.GetFsmBool("block").Value = blocked;
				blocktimer  = 0;
				summonBattle.SendEvent("StartBattle");
			}
		}
		else if(!logicFSM.FsmVariables.GetFsmBool("block").Value)
		{
			blocked = false;
			shield.GetComponent<Animation>().Play("robot_glassshieldlow");
		}
		
		float lifePercentage = ((float)enemy.curHp) / ((float)enemy.MaxHp);
		if(lifePercentage <= p2life && activePhase < 2)
		{
			activePhase = 2;
		}
		RangeCheck();
		ActionChose();
		DoAction();
	}
	
	void RangeCheck()
    {
		if(mindFSM.ActiveStateName == "free handle")
		{
			// The transform has no ground check here, and there is no range4 band: inside range3
			// the choice splits on whether the player is grounded.
			if(activePhase == 2 && currentPhase == 1)
			{
				LogicFSMEvent("Transform");
				MindFSMEvent("Action");
				currentPhase = 2;
			}
			else if(Mathf.Abs(x) > range1)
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
			else if(Mathf.Abs(x) <= range3)
			{
				if(player.GetComponent<PlatformerController>().moveHelper.isGround)
				{
					MindFSMEvent("Option 4");
				}
				else
				{
					MindFSMEvent("Option 5");
				}
			}
		}
	}

	
	/// <summary>
	/// Left empty, so nothing turns range states into options after RangeCheck for this boss.
	/// </summary>
	void ActionChose()
	{
		
	}
	void DoAction()
	{
		if(DoCommonActions())
		{
			return;
		}

		string actName = mindFSM.ActiveStateName.Trim();
		if( actName.Equals("attack1"))
		{
			Action_Destroyer(DestroyerAction.Attack1, 
			                 true, false, "Action",
			                 false, "Wait", null,
			                 null);
		}
		else if( actName.Equals("attack2"))
		{	
			Action_Destroyer(DestroyerAction.Attack2,
			                 true, false, "Action",
			                 false, "Wait", null,
			                 null);
		}
		else if( actName.Equals("attack3"))
		{			
			Action_Destroyer(DestroyerAction.Attack3,
			                 true, false, "Action",
			                 false, "Wait", null,
			                 null);
		}
		else if( actName.Equals("attack4_1") || actName.Equals("attack4_2"))
		{
			Action_Destroyer(DestroyerAction.Attack4,
			                 true, false, "Action",
			                 false, "NextStep", null,
			                 GetSkill("ray"));
		}
		else if(actName.Equals("attack5"))
		{
			Action_Destroyer(DestroyerAction.Attack5,
			                 true, false, "Action",
			                 false, "NextStep", null,
			                 GetSkill("ray"));
		}
	}
	
	public bool Action_Destroyer(DestroyerAction action,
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
		
		// Every case sends its event once the pre-step passes, with no space or mobility check.
		// The Transform case is not reached from DoAction.
		switch(action)
		{
		case DestroyerAction.Attack1:
			{
				LogicFSMEvent("Attack1");
				result = true;
			}
			break;
		case DestroyerAction.Attack2:
			{
				LogicFSMEvent("Attack2");
				result = true;
			}
			break;
		case DestroyerAction.Attack3:
			{
				LogicFSMEvent("Attack3");
				result = true;
			}
			break;
		case DestroyerAction.Attack4:
			{
				LogicFSMEvent("Attack4");
				result = true;
			}
			break;			
		case DestroyerAction.Attack5:			
			{
				LogicFSMEvent("Attack5");
				result = true;
			}
			break;	
		case DestroyerAction.Transform:			
			{
				LogicFSMEvent("Transform");
				result = true;
			}
			break;		
		}
		
		ActionFollowProcess(result,cd,successEvent,modeAction,freeFailedEvent,modeFailedEvent);
		
		return result;
	}
	
	public override bool Defence (AttackProperty attpropety)
	{
		if(blocked)
		{
			return true;
		}
		else if(CommonDefence(attpropety))
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
