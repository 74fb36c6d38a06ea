/*
 * Controls a boss that fights on the ground and also floats between fixed points in the air.
 * Update writes the phase, clears summoned fires and skulls on death, times the float, and
 * resolves run and dash-check states. RangeCheck then picks an option from phase, space, float
 * cooldown and distance, and DoAction maps the mind machine's state to an action. The float cycle
 * is shared state: floatup starts a timer, flyto moves between floatPoints and sets step to 2, and
 * once the timer passes floatTime the next air decision brings the boss down. Defence shortens the
 * float cooldown on each ground hit and lets an existing skull shield block hits.
 */
using UnityEngine;

public class LadyHongAI : EnemyAI
{
	public enum LadyHongAction :int
	{
		Shot,
		Lighting,
		RunAway,
		Float,
		FlyTo,
		Transform,
		DashFront,
		DashBack,
		FloatDown
	}

	private bool p2 = false;

	public GameObject ghostFireGroup;
	private GhostFireGroup fireManager;

	public GameObject ghostSkullGroup;
	private GhostSkullGroup skullManager;

	public GameObject skullShield;
	private GameObject skullShieldObj;

	public GameObject destroyEffect;

	/// <summary>
	/// Index into floatPoints of the point last flown to; at -1, before any flight, every point can
	/// be picked.
	/// </summary>
	public int currentFloatIndex = -1;
	/// <summary>
	/// Seconds spent floating before floatFinish is raised.
	/// </summary>
	public float floatTime = 15;
	public GameObject[] floatPoints;
	private bool floatState;
	private float floatStayTime;
	private bool floatFinish;
	
	/// <summary>
	/// Stays 1 until the boss has flown to a point during the current float, then becomes 2;
	/// RangeCheck picks the air Option 1 or 2 from it.
	/// </summary>
	private int step = 1;
	private EnemyMoveHelper moveHelper;

	public GameObject smoke;

	public GameObject angryEffect;

	public float p2life = 0.5f;
	
	private int activePhase = 1;

	private void Start()
	{
		base.Start();
		activePhase = 1;
		currentPhase = 1;
		fireManager = ghostFireGroup.GetComponent<GhostFireGroup>();
		skullManager = ghostSkullGroup.GetComponent<GhostSkullGroup>();
		moveHelper = (EnemyMoveHelper)GetComponentInChildren(typeof(EnemyMoveHelper));

		GlobalSystemData.SetActiveRecursively(angryEffect, false);

		CommonBossDifficultSetting();
	}

	private void OnEnable()
	{
		// Resets step and the anger latch; the machines get Phase and difficulty only when both
		// already exist.
		currentPhase = 1;
		step = 1;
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
		logicFSM.FsmVariables.GetFsmInt("Phase").Value = activePhase;
		mindFSM.FsmVariables.GetFsmInt("Phase").Value = activePhase;
		// Summoned fires and skulls are cleared on every frame where HP is at or below zero,
		// before the death check returns.
		if(enemy.curHp <= 0) {
			fireManager.clearFire();
			skullManager.clearSkull();
			GlobalSystemData.SetActiveRecursively(smoke, false);
			GlobalSystemData.SetActiveRecursively(angryEffect, false);
		}

		// The timer runs before DeadCheck, so it keeps counting on frames that return early.
		if(floatState)
		{
			floatStayTime += Time.deltaTime;
			if(floatStayTime > floatTime)
			{
				// Only raises the flag; the descent happens in RangeCheck the next time the mind
				// machine is in its air state.
				floatFinish = true;
			}
		}

		if(DeadCheck())
		{
			return;
		}

		float percent = (float)(enemy.curHp) / (float)(enemy.MaxHp);
		if(percent <= p2life && !p2)
		{
			GlobalSystemData.SetActiveRecursively(angryEffect, true);
			p2 = true;
		}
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
		else if(logicFSM.ActiveStateName == "dash check")
		{
			if(logicFSM.FsmVariables.GetFsmString("Space").Value.Equals("ground"))
			{
				LogicFSMEvent("Stand");
			}
			else
			{
				LogicFSMEvent("StepFall");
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
			// Runs once per life when currentPhase reaches 2; the Transform action has no space
			// condition, so it can also fire in the air.
			if(currentPhase == 2 && activePhase == 1)
			{
				Action_LadyHong(LadyHongAction.Transform, true, true, "Action", false, "Wait", null, null);
				activePhase = 2;
				enemy.attackpower *= 1.5f;
				return;
			}
			// In free handle the boss branches only by space: Option 1 on the ground, Option 2 in
			// the air.
			if(logicFSM.FsmVariables.GetFsmString("Space").Value.Equals("ground")) 
			{
				MindFSMEvent("Option 1");
			} 
			else
			{
				MindFSMEvent("Option 2");
			}
		}

		if(mindFSM.ActiveStateName == "ground")
		{
			// A ready float skill outranks every distance option, so hits that cut its cooldown
			// pull the boss into the air sooner.
			if(GetSkill("float").ready()) 
			{
				MindFSMEvent("NextStep");
				return;
			}
			// Same |x| bands as the other boss: beyond range1 gives Option 1, and range4 or less
			// gives Option 5.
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

		if(mindFSM.ActiveStateName == "air")
		{
			if(floatState)
			{
				// The descent wins over any further air choice, and clearing floatState stops the
				// timer.
				if(floatFinish) 
				{
					floatState = false;
					Action_LadyHong(LadyHongAction.FloatDown, true, false, "Action", false, "Wait", null, null);
					return;
				}
				if(step == 1)
				{
					MindFSMEvent("Option 1");
				}
				else
				{
					MindFSMEvent("Option 2");
				}
			} 
			else
			{
				// Outside a float, the air state hands control back to Free.
				MindFSMEvent("Free");
			}
		}
	}

	private void ActionChose()
	{
		   
	}

	private void DoAction()
	{
		string StateName = mindFSM.ActiveStateName.Trim();
		// Each dash uses the air or ground cooldown according to the current space, and a back
		// dash at a dead end becomes a front dash.
		if(StateName.Equals("dash back")) {
			if(moveHelper.deadend)
			{
				if(space.Equals("air"))
				{
					Action_LadyHong(LadyHongAction.DashFront, true, true, "Action", true, "Wait", "Attacked", GetSkill("dash air"));
				}
				else
				{
					Action_LadyHong(LadyHongAction.DashFront, true, true, "Action", true, "Wait", "Attacked", GetSkill("dash"));
				}
			}
			else
			{
				if(space.Equals("air"))
				{
					Action_LadyHong(LadyHongAction.DashBack, true, true, "Action", true, "Wait", "Attacked", GetSkill("dash air"));
				}
				else
				{
					Action_LadyHong(LadyHongAction.DashBack, true, true, "Action", true, "Wait", "Attacked", GetSkill("dash"));
				}
			}
			return;
		}
		else if(StateName.Equals("dash front"))
		{
			if(space.Equals("air"))
			{
				Action_LadyHong(LadyHongAction.DashFront, true, true, "Action", true, "Wait", "Attacked", GetSkill("dash air"));
			}
			else
			{
				Action_LadyHong(LadyHongAction.DashFront, true, true, "Action", true, "Wait", "Attacked", GetSkill("dash"));
			}
			return;
		}

		if(DoCommonActions())
			return;
		// Both lighting states and melee share one action and one cooldown.
		if(StateName.Equals("melee") || StateName.Equals("lighting ground") || StateName.Equals("lighting air"))
		{
			Action_LadyHong(LadyHongAction.Lighting, true, false, "Action", false, "Wait", null, GetSkill("lighting"));
		}
		else if(StateName.Equals("shock") || StateName.Equals("sa attack")) 
		{
			Action_Common(BasicAIAction.MeleeAttackSA, true, true, "Action", true, "Wait", "Attacked", GetSkill("shock"));
		}  
		else if(StateName.Equals("shot ground") || StateName.Equals("shot air"))
		{
			Action_LadyHong(LadyHongAction.Shot, true, true, "Action", false, "NextStep", null, GetSkill("shot"));
		}
		else if (StateName.Equals("run away"))
		{
			if(moveHelper.deadend)
			{
				MindFSMEvent("NextStep");
			}
			else
			{
				Action_LadyHong(LadyHongAction.RunAway, true, false, "Action", false, "Wait", null, null);
			}
		}
		else if (StateName.Equals("floatup"))
		{
			// Starting a float resets the timer, the finish flag and step, then asks for the float
			// skill, which needs the boss moveable and on the ground.
			floatStayTime = 0;
			floatState = true;
			floatFinish = false;
			step = 1;
			Action_LadyHong(LadyHongAction.Float, true, false, "Action", false, "Wait", null, GetSkill("float"));
		} 
		else if(StateName.Equals("keep state")) 
		{
			// keep state sets step back to 1, so the next air decision takes Option 1 again.
			step = 1;
			MindFSMEvent("NextStep");
		}
		else if (mindFSM.ActiveStateName == "flyto")
		{
			// Setting step to 2 before the flight makes later air decisions take Option 2 until a
			// float starts again.
			step = 2;
			Action_LadyHong(LadyHongAction.FlyTo, true, true, "NextStep", false, "Free", null, null);
		}
	}

	public bool Action_LadyHong(LadyHongAction action, bool turnToPlayer, bool forceTurn, string successEvent,
		                   bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd)
	{
		bool result = false;
		if(!ActionPreProcess(turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent))
		{
			return false;
		}
		switch(action)
		{
		case LadyHongAction.DashBack:
			LogicFSMEvent("DashBack");
			result = true;
			break;
		case LadyHongAction.DashFront:
			LogicFSMEvent("DashFront");
			result = true;
			break;
		case LadyHongAction.Shot:
			if(atkable)
			{
				LogicFSMEvent("Shot");
				result = true;
			}
			break;
		case LadyHongAction.Lighting:
			if(atkable)
			{
				LogicFSMEvent("Lighting");
				result = true;
			}
			break;
		case LadyHongAction.RunAway:
			if(moveable && space.Equals("ground"))
			{
				LogicFSMEvent("RunAway");
				result = true;
			}
			break;
		case LadyHongAction.Float:
			if(moveable && space.Equals("ground"))
			{
				LogicFSMEvent("FloatShot");
				result = true;
			}
			break;
		case LadyHongAction.FloatDown:
			if(space.Equals("air"))
			{
				LogicFSMEvent("FloatDown");
				result = true;
			}
			break;
		case LadyHongAction.FlyTo:
			if(space.Equals("air"))
			{
				// FlyToPoint picks the target and sends the fly event itself.
				FlyToPoint();
				result = true;
			}
			break;
		case LadyHongAction.Transform:
			// Unlike the ground-bound actions, the transform has no condition beyond
			// ActionPreProcess.
			LogicFSMEvent("P1-P2");
			result = true;
			break;
		}
		ActionFollowProcess(result, cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);

		return result;
	}

	public void ActiveSkullShield(bool value)
	{
		// The shield is spawned 0.1 below the boss on z and parented to it, so it follows the
		// boss.
		skullShieldObj = (GameObject)Instantiate(skullShield, new Vector3(transform.position.x, transform.position.y, transform.position.z-0.1f), new Quaternion());
		skullShieldObj.transform.parent = gameObject.transform;
	}

	public override bool Defence(AttackProperty attpropety)
	{	
		// Each hit taken on the ground takes 1 off the float cooldown.
		if(space.Equals("ground")) {
			GetSkill("float").DecreaseCD(1);
		}

		if(CommonDefence(attpropety)) 
		{
			return true;
		}

		// When CommonDefence lets the hit through, an existing shield blocks it and spawns
		// destroyEffect at the boss.
		if(skullShieldObj != null)
		{
			Instantiate(destroyEffect, new Vector3(transform.position.x, transform.position.y, transform.position.z-0.1f), new Quaternion());
			return true;
		}

		return false;
	}

	private void FlyToPoint()
	{
		// Candidates exclude the current point, so a different point from the last one is chosen.
		System.Collections.Generic.List<int> indexCanSelect = new System.Collections.Generic.List<int>();
		for(int i = 0; i < floatPoints.Length; i++)
		{
			if(i != currentFloatIndex)
			{
				indexCanSelect.Add(i);
			}
		}

		int next = Random.Range(0, indexCanSelect.Count);
		currentFloatIndex = indexCanSelect[next];
		// The chosen point is handed to the logic machine as FlyTarget before the fly event is
		// sent.
		logicFSM.FsmVariables.GetFsmGameObject("FlyTarget").Value = floatPoints[indexCanSelect[next]];
		
		float t = floatPoints[indexCanSelect[next]].transform.position.x;
		float c = player.transform.position.x;
		float s = this.gameObject.transform.position.x;
		// With t the target x, c the player x and s the boss x: when the player or the target lies
		// between the boss and the other, FlyTo is sent, and when the boss lies between the player
		// and the target, FlyBackTo is sent. For example, s 0, c 5 and t 10 give FlyTo, while s 5,
		// c 0 and t 10 give FlyBackTo. Equal values match no branch and send no event.
		if((t > c) && (c > s) || (s > c) && (c > t))
		{
			LogicFSMEvent("FlyTo");
		} 
		else if((c > t) && (t > s) || (s > t) && (t > c))
		{
			LogicFSMEvent("FlyTo");
		} 
		else if((c > s) && (s > t) || (t > s) && (s > c))
		{
			LogicFSMEvent("FlyBackTo");
		}
	}
}
