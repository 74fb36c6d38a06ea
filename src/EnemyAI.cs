/*
 * Drives an enemy through two PlayMaker state machines: a logic FSM that plays movement, attack
 * and hit states, and a mind FSM that decides what to do next. Each frame Update mirrors logic FSM
 * variables into fields, handles death, ticks skill cooldowns, refreshes the target's distance,
 * angle and offsets, and SyncState turns logic-state changes into mind events. Subclasses read the
 * mind FSM's active state and call Action_Common or their own actions, which check a cooldown,
 * fire a logic event and report success or failure back to the mind FSM. HandleAttack methods take
 * incoming hits, pushing the enemy and firing hit events.
 */
using UnityEngine;

public abstract class EnemyAI : MonoBehaviour {

	/// <summary>
	/// Length in seconds of the restore window that SyncState opens after a hit ends; Update closes
	/// the window once restoreTime exceeds it, and the difficulty setup pushes the value to the
	/// mind FSM.
	/// </summary>
	public float recoverInterval = 1f;
	/// <summary>
	/// Effect prefabs spawned at the enemy's position on death; Update then swaps in an empty array
	/// so they are spawned only once.
	/// </summary>
	public GameObject[] deadEffect;
	public float counterInterval = 0.5f;
	/// <summary>
	/// When true, being hit leaves the child EM2DEnemeyMoveHandler enabled instead of switching its
	/// movement off.
	/// </summary>
	public bool deadwalker = false;
	/// <summary>
	/// While true, Update refills curHp to MaxHp every frame before the death check, so the dead
	/// branch cannot run; AIReset clears it.
	/// </summary>
	public bool godMode = false;
	/// <summary>
	/// When true, the end of a hit sends the mind FSM "Free" and opens a restore window instead of
	/// sending "Recover".
	/// </summary>
	public bool restoreMode = false;
	/// <summary>
	/// When true, Update sends "NextStep" as soon as the mind FSM is in "attacked state".
	/// </summary>
	public bool counterMode = false;
	/// <summary>
	/// Set when a restore window opens and cleared either when it times out in Update or when
	/// CommonDefence consumes it; restoreTime counts the seconds since it opened.
	/// </summary>
	[System.NonSerialized]
	public bool restoreState = false;
	[System.NonSerialized]
	public float restoreTime = 0f;
	public float meleeAttackAngle = 45f;
	public float rangeAttackAngle = 160f;
	/// <summary>
	/// Thresholds on the absolute horizontal offset x used by CommonRangeCheck; they need to
	/// descend from range1 to range4 for every band to be reachable.
	/// </summary>
	public float range1 = 50f;
	public float range2 = 13f;
	public float range3 = 6f;
	public float range4 = 2f;
	/// <summary>
	/// Distance, angle and x/y offsets between this enemy and the current target, recomputed by
	/// AIUtil in each Update that passes the enableAI check.
	/// </summary>
	[System.NonSerialized]
	public float dis = 0f;
	[System.NonSerialized]
	public float angle = 0f;
	[System.NonSerialized]
	public float x = 0f;
	[System.NonSerialized]
	public float y = 0f;
	public float blockChance = 100f;
	/// <summary>
	/// Cooldown entries found by skillName in GetSkill; all are reset in AIReset and updated on
	/// every frame the enemy is alive.
	/// </summary>
	public SkillCD[] skillcd;
	/// <summary>
	/// Weights pushed to the mind FSM's "WaitWeight" and "AttackWeight" variables by the difficulty
	/// setup methods.
	/// </summary>
	[System.NonSerialized]
	public float waitWeight = 0f;
	[System.NonSerialized]
	public float attackWeitght = 0f;
	//other objects
	[System.NonSerialized]
	public PlayMakerFSM logicFSM;
	[System.NonSerialized]
	public PlayMakerFSM mindFSM;
	[System.NonSerialized]
	public EnemyController enemyController;
	[System.NonSerialized]
	public GameObject player = null;
	[System.NonSerialized]
	public GameObject player1 = null;
	[System.NonSerialized]
	public GameObject player2 = null;
	[System.NonSerialized]
	public Enemy enemy = null;
	/// <summary>
	/// Copies of logic and mind FSM variables refreshed at the top of every Update; SyncState and
	/// the action checks read these copies.
	/// </summary>
	[System.NonSerialized]
	public int logicState = 0; 
	[System.NonSerialized]
	public string space = "none";
	[System.NonSerialized]
	public int mindState = 0;
	[System.NonSerialized]
	public bool moveable = false;
	[System.NonSerialized]
	public bool jumpable = false;
	[System.NonSerialized]
	public bool atkable = false;
	[System.NonSerialized]
	public bool atkedable = false;
	[System.NonSerialized]
	public bool flying = false;
	/// <summary>
	/// Seconds since the last target choice in two-player mode; when the timer reaches changeTarget
	/// (6 seconds), Update picks a target again.
	/// </summary>
	float timer=0.0f;
	float changeTarget=6.0f;
	/// <summary>
	/// Boss phase number, reset to 1 by AIReset; EvilCocoonAI raises it as health drops.
	/// </summary>
	public int currentPhase = 1;
	
	/// <summary>
	/// Basic actions Action_Common can perform; each one maps to a single logic FSM event, for
	/// example MeleeAttackSA to "MeleeAttack_SA".
	/// </summary>
	public enum BasicAIAction
	{
	    Stand = 0,
	    Run = 1,
		Fun = 2,
		JumpUp = 3,
		JumpDown = 4,
		DashFront = 5,
		DashBack = 6,
		MeleeAttack = 7,
		MeleeAttackSA = 8,
		RangeAttack = 9
	}

	/// <summary>
	/// Caches sibling components before any Start runs, so the setup in Start and every Update can
	/// use enemyController and enemy.
	/// </summary>
	protected void Awake()
    {
		enemyController = GetComponent<EnemyController>();
		enemy = GetComponent<Enemy>();
    }

	// Use this for initialization
	protected void Start () {
		// The FSMs are found by FsmName before anything else, because InitDifficultSetting writes
		// to the mind FSM and AIReset resets FSM variables only after both machines are found.
		foreach(PlayMakerFSM fsm in GetComponents<PlayMakerFSM>())
		{
			if (fsm.FsmName.Equals("LogicFSM")) logicFSM = fsm;
			else if (fsm.FsmName.Equals("MindFSM")) mindFSM = fsm;
		}
		ChoseTarget();
		timer = 0;
		InitDifficultSetting();
		AIReset();
	}
	
	/// <summary>
	/// In single-player mode the target is the first player object; otherwise the method chooses
	/// between the two player objects by comparing their distances to this enemy.
	/// </summary>
	void ChoseTarget()
	{
		if(GameMain.Instance.gameMode == GameMode.Single) player = DataManager.Instance.player.playerObject;
		else
		{
			float dis1 = AIUtil.CalDistance(DataManager.Instance.player.playerObject, gameObject);
			float dis2 = AIUtil.CalDistance(DataManager.Instance.player.player2Object, gameObject);
			if (dis1 >= dis2)
				player = DataManager.Instance.player.playerObject;
			else
				player = DataManager.Instance.player.player2Object;
		}
	}
	
	/// <summary>
	/// Returns the AI to its starting condition: it resets every cooldown, clears god mode and the
	/// restore window, sets the phase back to 1, and writes both FSM "State" values and the logic
	/// "Space" back to their start values before choosing a new target.
	/// </summary>
	public void AIReset()
	{
		foreach(SkillCD s in skillcd)
		{
			s.reset();
		}
		godMode = false;
		restoreState = false;
		restoreTime = 0f;
		currentPhase = 1;
		if(logicFSM != null && mindFSM != null)
		{
			logicFSM.FsmVariables.GetFsmInt("State").Value = 0;
			mindFSM.FsmVariables.GetFsmInt("State").Value = 0;
			logicFSM.FsmVariables.GetFsmString("Space").Value = "none";
		}
		ChoseTarget();
	}
	
	/// <summary>
	/// Applies per-difficulty tuning and copies it into the mind FSM. Higher levels add restore and
	/// then counter, and they shift the wait:attack weighting from 4:1 at Level1 to 1:4 at Level4.
	/// A difficulty outside the four levels leaves the fields unchanged, but the fields are still
	/// pushed. Needs mindFSM, so it runs after the FSM lookup in Start.
	/// </summary>
	void InitDifficultSetting()
	{
		GameDifficult diff = GameMain.Instance.gameDifficult;
		if(diff == GameDifficult.Level1)
		{
			restoreMode = false;
			counterMode = false;
			waitWeight = 4f;
			attackWeitght = 1f;
		}
		else if(diff == GameDifficult.Level2)
		{
			restoreMode = true;
			counterMode = false;
			recoverInterval = 1f;
			waitWeight = 1f;
			attackWeitght = 1f;
		}
		else if(diff == GameDifficult.Level3)
		{
			restoreMode = true;
			counterMode = true;
			counterInterval = 0.5f;
			waitWeight = 1f;
			attackWeitght = 2f;
		}
		else if(diff == GameDifficult.Level4)
		{
			restoreMode = true;
			counterMode = true;
			counterInterval = 0.5f;
			waitWeight = 1f;
			attackWeitght = 4f;
		}
		mindFSM.FsmVariables.GetFsmFloat("WaitWeight").Value = waitWeight;
		mindFSM.FsmVariables.GetFsmFloat("AttackWeight").Value = attackWeitght;
		mindFSM.FsmVariables.GetFsmFloat("RecoverInterval").Value = recoverInterval;
		mindFSM.FsmVariables.GetFsmFloat("CounterInterval").Value = counterInterval;
	}
	
	/// <summary>
	/// Boss tuning: restore is on from Level1 and counter from Level2. Like InitDifficultSetting,
	/// it writes all four values to the mind FSM, so a subclass calling it after Start overwrites
	/// the earlier values.
	/// </summary>
	protected void CommonBossDifficultSetting()
	{
		GameDifficult diff = GameMain.Instance.gameDifficult;
		if(diff == GameDifficult.Level1)
		{
			restoreMode = true;
			counterMode = false;
			recoverInterval = 1f;
			waitWeight = 2f;
			attackWeitght = 1f;
		}
		else if(diff == GameDifficult.Level2)
		{
			restoreMode = true;
			counterMode = true;
			counterInterval = 0.5f;
			waitWeight = 1f;
			attackWeitght = 1f;
		}
		else if(diff == GameDifficult.Level3)
		{
			restoreMode = true;
			counterMode = true;
			counterInterval = 0.5f;
			waitWeight = 1f;
			attackWeitght = 2f;
		}
		else if(diff == GameDifficult.Level4)
		{
			restoreMode = true;
			counterMode = true;
			counterInterval = 0.5f;
			waitWeight = 1f;
			attackWeitght = 4f;
		}
		mindFSM.FsmVariables.GetFsmFloat("WaitWeight").Value = waitWeight;
		mindFSM.FsmVariables.GetFsmFloat("AttackWeight").Value = attackWeitght;
		mindFSM.FsmVariables.GetFsmFloat("RecoverInterval").Value = recoverInterval;
		mindFSM.FsmVariables.GetFsmFloat("CounterInterval").Value = counterInterval;
	}
	
	/// <summary>
	/// Sets only the two weights: wait stays at 1 and attack rises by one per level, from 1 to 4.
	/// The modes and intervals stay as they were, and only the weights are pushed to the mind FSM.
	/// </summary>
	protected void CommonArcherDifficultSetting()
	{
		GameDifficult diff = GameMain.Instance.gameDifficult;
		if(diff == GameDifficult.Level1)
		{
			waitWeight = 1f;
			attackWeitght = 1f;
		}
		else if(diff == GameDifficult.Level2)
		{
			waitWeight = 1f;
			attackWeitght = 2f;
		}
		else if(diff == GameDifficult.Level3)
		{			
			waitWeight = 1f;
			attackWeitght = 3f;
		}
		else if(diff == GameDifficult.Level4)
		{
			waitWeight = 1f;
			attackWeitght = 4f;
		}
		mindFSM.FsmVariables.GetFsmFloat("WaitWeight").Value = waitWeight;
		mindFSM.FsmVariables.GetFsmFloat("AttackWeight").Value = attackWeitght;
	}

	// Update is called once per frame
	protected void Update () {
		//update the state variables from the FSM
		logicState = logicFSM.FsmVariables.GetFsmInt("State").Value;
		mindState = mindFSM.FsmVariables.GetFsmInt("State").Value;
		moveable = logicFSM.FsmVariables.GetFsmBool("Moveable").Value;
		jumpable = logicFSM.FsmVariables.GetFsmBool("Jumpable").Value;
		atkable = logicFSM.FsmVariables.GetFsmBool("Atkable").Value;
		atkedable = logicFSM.FsmVariables.GetFsmBool("Atkedable").Value;
		space = logicFSM.FsmVariables.GetFsmString("Space").Value;
		//enemy dead check
		if(godMode)
		{
			// Refilling before the death check means a god-mode enemy never reaches the dead
			// branch below.
			enemy.curHp = enemy.MaxHp;
		}
		// The dead branch runs on every frame once hp is 0 or below and returns early, which stops
		// cooldowns, targeting and SyncState. CanHurt is forced on so the HandleAttack methods
		// keep reacting, and an enemy still standing, running or flying is sent into its hit
		// state.
		if(enemy.curHp <= 0)
		{
			if(!enemy.CanHurt)
			{
				enemy.CanHurt = true;
			}
			if(logicFSM.ActiveStateName == "ground stand" || logicFSM.ActiveStateName == "ground run" || logicFSM.ActiveStateName == "free run")
			{
				LogicFSMEvent("AtkedNormal_Ground");
			}
			if(logicFSM.ActiveStateName == "fly around")
			{
				LogicFSMEvent("AtkedNormal_Air");
			}
			foreach(GameObject obj in deadEffect) 
			{
				CreateGameObject(obj, gameObject.transform.position, gameObject.transform.rotation);
			}
			deadEffect = new GameObject[0];
			return;
		}
		//restore control
		if(restoreState)
		{
			// Example: with recoverInterval 1 at 60 frames per second, restoreTime first exceeds 1
			// on about the 61st frame after SyncState opened the window.
			restoreTime+=Time.deltaTime;
			if(restoreTime > recoverInterval)
			{
				restoreState = false;
			}
		}
		//update skill cd state
		foreach(SkillCD skill in skillcd)
		{
			// Cooldowns keep ticking while enableAI is false; only targeting, the parameter
			// refresh and state syncing stop.
			skill.update();
		}
		if(!enemy.enableAI) 
			return;
		//update chose target
		if(GameMain.Instance.gameMode == GameMode.Double)
		{
			timer+=Time.deltaTime;
			// The target is re-chosen every changeTarget seconds, or at once when the current
			// target's hp, looked up through its PlatformerController's curPlayer, is 0 or less.
			int hp = DataManager.Instance.player.GetCurHP(player.GetComponent<PlatformerController>().curPlayer);
			if(timer>=changeTarget || hp <=0)
			{
				timer=0;
				ChoseTarget();
			}
		}
		//update parameter
		dis = AIUtil.CalDistance(player, gameObject);
		angle = AIUtil.CalAngle(gameObject, player);
		x = AIUtil.CalX(gameObject, player);
		y = AIUtil.CalY(gameObject, player);
		//sync state
		SyncState();
		
		// With counterMode on, the mind FSM does not stay in "attacked state"; "NextStep" pushes
		// it on in the same frame.
		if(counterMode && mindFSM.ActiveStateName.Equals("attacked state"))
		{
			MindFSMEvent("NextStep");
		}
	}
	
	/// <summary>
	/// True when the enemy is dead or its AI is switched off; EvilCocoonAI uses it to skip its own
	/// decision logic for the frame.
	/// </summary>
	protected bool DeadCheck()
	{
		if(enemy.curHp <= 0 || !enemy.enableAI) return true;
		return false;
	}
	
	/// <summary>
	/// Translates the logic FSM's State into mind FSM events, sending one only when the mind State
	/// differs: 1 sends "Attacked", 2 sends "Free" or "Recover", 3 sends "Action" and 4 sends
	/// "Stun". While the mind State is 5, nothing is forwarded.
	/// </summary>
	private void SyncState()
	{
		if(mindState != 5)
		{
			if(logicState == 1 && mindState != 1)
			{
				MindFSMEvent("Attacked");
			}
			if(logicState == 2 && mindState != 2)
			{
				// When a hit ends (mind State 1) and restoreMode is on, the restore window opens
				// and the mind is freed at once; without restoreMode, the mind goes through
				// "Recover" instead.
				if(mindState == 1)
				{
					if(restoreMode)
					{
						restoreState = true;
						restoreTime = 0f;
						MindFSMEvent("Free");
					}
					else 
					{	
						MindFSMEvent("Recover");
					}
				}
				else 
				{
					MindFSMEvent("Free");
				}
			}
			if(logicState == 3 && mindState != 3)
			{
				MindFSMEvent("Action");
			}
			if(logicState == 4 && mindState != 4)
			{
				MindFSMEvent("Stun");
			}
		}
	}
	
	/// <summary>
	/// Stops a running enemy once the target is within checkRange and the absolute angle is below
	/// checkAngle, issuing Stand with "Free" as both the success and the failure event. For
	/// example, with checkRange 6 and checkAngle 45, a target 5 away at angle -30 stops the run.
	/// </summary>
	protected void StopRunToAttack(float checkRange, float checkAngle)
	{
		if(logicFSM.ActiveStateName == "ground run" && dis <= checkRange && Mathf.Abs(angle) < checkAngle)
		{
			Action_Common(EnemyAI.BasicAIAction.Stand, true, false, "Free", false, "Free", null, null);
		}
	}
	
	/// <summary>
	/// In "free handle", picks one of five options from |x|: with the default ranges, 60 gives
	/// "Option 1", 20 "Option 2", 10 "Option 3", 4 "Option 4" and 1 "Option 5". A value exactly on
	/// a threshold falls into the nearer band, so 13 gives "Option 3".
	/// </summary>
	protected void CommonRangeCheck()
	{
		if (mindFSM.ActiveStateName == "free handle")
		{
			if(Mathf.Abs(x) > range1) MindFSMEvent("Option 1");
			else if(Mathf.Abs(x) <= range1 && Mathf.Abs(x) > range2) MindFSMEvent("Option 2");
			else if(Mathf.Abs(x) <= range2 && Mathf.Abs(x) > range3) MindFSMEvent("Option 3");
			else if(Mathf.Abs(x) <= range3 && Mathf.Abs(x) > range4) MindFSMEvent("Option 4");
			else MindFSMEvent("Option 5");
		}
	}
	
	/// <summary>
	/// Runs the shared action for the mind FSM's current state (whitespace trimmed). Returns true
	/// when the enemy is dead or when the state was handled, so the caller skips its own dispatch;
	/// returns false for any other state.
	/// </summary>
	protected bool DoCommonActions()
	{
		if(enemy.curHp <= 0)
		{
			return true;
		}
		string curState = mindFSM.ActiveStateName.Trim();
		if(curState.Equals("fun action"))
		{
			Action_Common(EnemyAI.BasicAIAction.Fun, true, false, "Action", false, "Free", null, GetSkill("funaction"));
		}
		else if(curState.Equals("stand"))
		{
			Action_Common(EnemyAI.BasicAIAction.Stand, true, false, "NextStep",  false, "Free", null, null);
		}
		else if(curState.Equals("run close"))
		{
			Action_Common(EnemyAI.BasicAIAction.Run, true, false, "Action",  false, "Free", null, null);
		}
		else if(curState.Equals("jump down"))
		{
			Action_Common(EnemyAI.BasicAIAction.JumpDown, true, false, "Action",  false, "Free", null, null);
		}
		else if(curState.Equals("jump up"))
		{
			Action_Common(EnemyAI.BasicAIAction.JumpUp, true, false, "Action",  false, "Free", null, null);
		}
		else if(curState.Equals("dash back"))
		{
			// Dashes force a turn even when the enemy is not moveable, act as mode actions with
			// "Wait"/"Attacked" failure events, and share the "dash" cooldown. When no such entry
			// exists, GetSkill returns null and the cooldown check is skipped.
			Action_Common(EnemyAI.BasicAIAction.DashBack, true, true, "Action", true, "Wait", "Attacked", GetSkill("dash"));
		}
		else if(curState == "dash front")
		{
			Action_Common(EnemyAI.BasicAIAction.DashFront, true, true, "Action", true, "Wait", "Attacked", GetSkill("dash"));
		}
		else{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Returns true only while the logic FSM is in "block", the enemy faces the attacker, and the
	/// attack type is None, Normal or ToAir. Otherwise, if the restore window is open while the
	/// mind State is 2 or 3, it sends "Restore", closes the window and returns false.
	/// </summary>
	public bool CommonDefence(AttackProperty attpropety)
	{
		if(logicFSM.ActiveStateName == "block" && 
			enemyController.IsFaceTarget(attpropety.father) && 
			(attpropety.attackedType == AttackType.None || 
			attpropety.attackedType == AttackType.Normal || 
			attpropety.attackedType == AttackType.ToAir))
		{
			return true;
		}
		if(!enemy.enableAI)
			return false;
		if(mindState == 2 || mindState == 3)
		{
			if(restoreState)
			{
				MindFSMEvent("Restore");
				restoreState = false;
			}
		}
		return false;
	}
	
	public abstract bool Defence(AttackProperty attpropety); 
	
	/// <summary>
	/// ActionPreProcess turns the enemy and checks the cooldown; if it refuses, this returns false
	/// at once, since the failure event was already sent. Otherwise the chosen case fires its logic
	/// event only on ground and when its flags allow, and ActionFollowProcess reports the outcome
	/// and starts the cooldown on success.
	/// </summary>
	public bool Action_Common(EnemyAI.BasicAIAction action, bool turnToPlayer, bool forceTurn, string successEvent, bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd)
	{
		bool success = false;
		if(!ActionPreProcess(turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent))
		{
			return false;
		}
		switch(action)
		{
		case EnemyAI.BasicAIAction.Stand:
		// Stand and Run count as failures when the logic FSM is already in that state, so
		// repeating them sends the failure event instead of re-entering the state.
		if(moveable && space.Equals("ground") && logicFSM.ActiveStateName != "ground stand")
		{
			LogicFSMEvent("Stand");
			success = true;
		}
			break;
		case EnemyAI.BasicAIAction.Run:
		if(moveable && space.Equals("ground") && logicFSM.ActiveStateName != "ground run" && logicFSM.ActiveStateName != "free run")
		{
			LogicFSMEvent("Run");
			success = true;
		}
			break;
		case EnemyAI.BasicAIAction.Fun:
		if(atkable && space.Equals("ground"))
		{
			LogicFSMEvent("FunAction");
			success = true;
		}
			break;
		case EnemyAI.BasicAIAction.JumpUp:
		if(jumpable && space.Equals("ground"))
		{
			LogicFSMEvent("JumpUp");
			success = true;
		}
			break;
		case EnemyAI.BasicAIAction.JumpDown:
		if(jumpable && space.Equals("ground"))
		{
			LogicFSMEvent("JumpDown");
			success = true;
		}
			break;
		// Dashes and MeleeAttackSA need only ground space, not the moveable or atkable flags.
		case EnemyAI.BasicAIAction.DashFront:
		if(space.Equals("ground"))
		{
			LogicFSMEvent("DashFront");
			success = true;
		}
			break;
		case EnemyAI.BasicAIAction.DashBack:
		if(space.Equals("ground"))
		{
			LogicFSMEvent("DashBack");
			success = true;
		}
			break;
		case EnemyAI.BasicAIAction.MeleeAttack:
		if(atkable && space.Equals("ground"))
		{
			LogicFSMEvent("MeleeAttack");
			success = true;
		}
			break;
		case EnemyAI.BasicAIAction.MeleeAttackSA:
		if(space.Equals("ground"))
		{
			LogicFSMEvent("MeleeAttack_SA");
			success = true;
		}
			break;
		case EnemyAI.BasicAIAction.RangeAttack:
		if(atkable && space.Equals("ground"))
		{
			LogicFSMEvent("RangeAttack");
			success = true;
		}
			break;
		}
		ActionFollowProcess(success, cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);
		return success;
	}
	
	/// <summary>
	/// Turning happens before the cooldown check, so the enemy faces the target even when the
	/// action is refused. The skill is refused when it is not ready, or when the numeric value of
	/// its minLevel is above the current difficulty's; a null cd always passes.
	/// </summary>
	protected bool ActionPreProcess(bool turnToPlayer, bool forceTurn, SkillCD cd, bool modeAction, string freeFailedEvent, string modeFailedEvent)
	{
		//active action can turn direction to player
		if(turnToPlayer)
		{
			if(forceTurn) ForceTurnToPlayer();
			else TurnToPlayer();
		}
		//skill cd check
		bool flag = true;
		if(cd != null)
		{
			if((int)cd.minLevel > (int)GameMain.Instance.gameDifficult)
			{
				flag = false;
			}
			if(!cd.ready())
			{
				flag = false;
			}
			if(!flag)
			{
				// The condition groups as (modeAction and mind State 1) or mind State 5, so in
				// State 5 the mode failure event is used whatever modeAction is. A null event name
				// sends nothing.
				if(modeAction && mindState == 1 || mindState == 5)
				{
					if(modeFailedEvent != null)
					{
						MindFSMEvent(modeFailedEvent);
					}
				}
				else 
				{
					if(freeFailedEvent != null)
					{
						MindFSMEvent(freeFailedEvent);
					}
				}
			}
		}
		return flag;
	}
	
	/// <summary>
	/// On success, starts the cooldown and sends successEvent; on failure, picks the mode or free
	/// failure event by the same rule as ActionPreProcess.
	/// </summary>
	protected void ActionFollowProcess(bool success, SkillCD cd, string successEvent, bool modeAction, string freeFailedEvent, string modeFailedEvent)
	{
		if(success)
		{
			if(cd != null){
				cd.cast();
			}
			if(successEvent != null)
			{
				MindFSMEvent(successEvent);
			}
		}
		else 
		{
			if(modeAction && mindState == 1 || mindState == 5)
			{
				if(modeFailedEvent != null)
				{
					MindFSMEvent(modeFailedEvent);
				}
			}
			else 
			{
				if(freeFailedEvent != null)
				{
					MindFSMEvent(freeFailedEvent);
				}
			}
		}
	}

	/// <summary>
	/// Turns only when the logic FSM allows movement; ForceTurnToPlayer below ignores that flag.
	/// </summary>
	protected void TurnToPlayer()
	{
		if(moveable)
			enemyController.TurnToPlayer(player); 
	}
	
	protected void ForceTurnToPlayer()
	{
		enemyController.TurnToPlayer(player);
	}
	
	public void HandleAttackLock(AttackProperty attpropety)
	{
		this.HandleAtkedEvent(attpropety, "AtkedLock");
	}
		
	public void HandleAttackNone(AttackProperty attpropety)
	{
		// Passes the hit to HandleAttackNormal under the same gate, so None attacks behave like
		// Normal ones.
		if(enemy.CanHurt || enemy.curHp < 0)
		{
			HandleAttackNormal(attpropety);
		}
	}
	
	public void HandleAttackNormal(AttackProperty attpropety)
	{
		// A hit gets through when the enemy can be hurt or its hp is strictly below zero; Update
		// turns CanHurt on once hp reaches 0, so dead enemies keep reacting.
		if(enemy.CanHurt || enemy.curHp < 0)
		{
			// On the ground, the reaction is chosen as front or back by facing; in the air, the
			// hit goes through HandleAtkedEvent; in any other space, nothing happens.
			if(space.Equals("ground"))
			{
				EM2DEnemeyMoveHandler handler = gameObject.GetComponentInChildren<EM2DEnemeyMoveHandler>();
				if(handler != null && !deadwalker) handler.EnableMove(false);
				if(attpropety.stay)
					enemyController.MakeStay();
				enemyController.ApplyForce(attpropety.movementVector, attpropety.movementX, attpropety.movementY, attpropety.father);
				if(enemyController.IsFacePlayer())
					this.LogicFSMEvent("AtkedNormal_Ground");
				else
					this.LogicFSMEvent("AtkedNormal_Ground_Back");
			}
			else if(space.Equals("air"))
			{
				this.HandleAtkedEvent(attpropety, "AtkedNormal");
			}
		}
	}
	
	public void HandleAttackHeavy(AttackProperty attpropety)
	{
		// Heavy, blow and to-ground hits need CanRepel; to-ground hits reuse the "AtkedBlow"
		// events.
		if(enemy.CanRepel || enemy.curHp < 0)
		{
			this.HandleAtkedEvent(attpropety, "AtkedHeavy");
		}
	}
	
	public void HandleAttackBlow(AttackProperty attpropety)
	{
		if(enemy.CanRepel || enemy.curHp < 0)
		{
			this.HandleAtkedEvent(attpropety, "AtkedBlow");
		}
	}
	
	public void HandleAttackToGround(AttackProperty attpropety)
	{
		if(enemy.CanRepel || enemy.curHp < 0)
		{
			HandleAtkedEvent(attpropety, "AtkedBlow");
		}
	}
	
	public void HandleAttackToAir(AttackProperty attpropety)
	{
		if(enemy.CanAttackToAir || enemy.curHp < 0)
		{
			this.HandleAtkedEvent(attpropety, "AtkedToAir");
		}
	}
	
	/// <summary>
	/// Linear search by skillName that returns the first match, or null when none matches.
	/// </summary>
	public SkillCD GetSkill(string skillName)
	{
		foreach(SkillCD s in skillcd)
		{
			if(s.skillName.Equals(skillName)) return s;
		}
		return null;
	}
	

	public void LogicFSMEvent(string eventName)
	{
		logicFSM.SendEvent(eventName);
	}
	
	public void MindFSMEvent(string eventName)
	{
		mindFSM.SendEvent(eventName);
	}
	
	/// <summary>
	/// Applies a hit and sends eventName with a "_Ground" or "_Air" suffix chosen by space, so
	/// "AtkedHeavy" in the air becomes "AtkedHeavy_Air". Movement is disabled before the space
	/// check, so a hit in any space stops the move handler. ToAir hits pass zero vertical movement
	/// to ApplyForce.
	/// </summary>
	public void HandleAtkedEvent(AttackProperty attpropety, string eventName)
	{
		EM2DEnemeyMoveHandler handler = gameObject.GetComponentInChildren<EM2DEnemeyMoveHandler>();
		if(handler != null && !deadwalker) handler.EnableMove(false);
		if(space.Equals("ground"))
		{
			if(attpropety.stay)
				enemyController.MakeStay();
			
			if(attpropety.attackedType == AttackType.ToAir)
			{
				enemyController.ApplyForce(attpropety.movementVector, attpropety.movementX, 0f, attpropety.father);
			}
			else
			{
				enemyController.ApplyForce(attpropety.movementVector, attpropety.movementX, attpropety.movementY, attpropety.father);
			}
			LogicFSMEvent(eventName+"_Ground");
		}
		else if(space.Equals("air"))
		{
			// In the air, a hit without stay still gets MakeVerticalStay.
			if(attpropety.stay)
				enemyController.MakeStay();
			else enemyController.MakeVerticalStay();
			if(attpropety.attackedType == AttackType.ToGround)
			{
				enemyController.movement.maxFallSpeed = 1000f;
			}
			if(attpropety.attackedType == AttackType.ToAir)
			{
				enemyController.ApplyForce(attpropety.movementVector, attpropety.movementX, 0f, attpropety.father);
			}
			else
			{
				enemyController.ApplyForce(attpropety.movementVector, attpropety.movementX, attpropety.movementY, attpropety.father);
			}
			LogicFSMEvent(eventName+"_Air");
		}
	}
	
	/// <summary>
	/// Uses the pool named after the prefab when ResourceManager has one, activating the pooled
	/// object and its children; otherwise it falls back to Instantiate.
	/// </summary>
	public GameObject CreateGameObject(GameObject obj, Vector3 position, Quaternion rotation)
	{
		if(ResourceManager.Instance.CheckPool(obj.name))
		{
			GameObject newObj = CreateGameObject(obj.name,position, rotation);
			GlobalSystemData.SetActiveRecursively(newObj,true);
			return newObj;
		}
		else
		{
			return Instantiate(obj, position, rotation) as GameObject;
		}
	}
	
	public GameObject CreateGameObject(string poolName, Vector3 position, Quaternion rotation)
	{
		return ResourceManager.Instance.RequestResource(poolName,position,rotation);
	}
}
