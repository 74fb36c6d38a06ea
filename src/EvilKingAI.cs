/*
 * Runs a three-phase boss on top of the EnemyAI base. Each frame it copies the current phase into
 * the Phase int of both state machines, then checks life thresholds and a phase-2 timer to change
 * phases. Phase changes send P1-P2 or P2-P3 to the logic machine and Action to the mind machine,
 * and that frame ends without an attack. Otherwise the mind state picks an attack, and
 * Action_EvilKing either fires a logic event or hands a difficulty-based spawn count to the thorn
 * or bug group. In phase 3 the boss regains life on a timer, and Defence returns true for every
 * attack.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class EvilKingAI : EnemyAI {
	
	public enum EvilKingAction
	{
		ThornAttack = 0,
		ThornAttack2,
		Summon,
		SummonSA,
	};
	
	public GameObject evilBugGroup;
	public GameObject evilThornGroup;
	
	private EvilBugGroup bugManager;
	private EvilThornGroup thornManager;
	
	public float phaseLife;
	
	public float phase2MaxTime;
	private float phase2Timer;
	
	/// <summary>
	/// nextStateLife is a fraction of max life. With phaseLife 0.3 it starts at 0.7, so phase 2
	/// begins once life falls below 70% and phase 3 once it falls below 40%.
	/// </summary>
	private float nextStateLife;
	
	public float phase3liferecoverPer;
	public float phase3liferecoverInterval;
	private float phase3Timer;
	
	private bool cleared;
	
	public EvilKingAI()
	{
	}
	
	void Start()
	{
		base.Start();
		currentPhase = 1;
		nextStateLife = 1-phaseLife;
		
		restoreMode = false;
		counterMode = false;
		
		phase2Timer = 0;
		phase3Timer = 0;
		
		bugManager = evilBugGroup.GetComponent<EvilBugGroup>();
		thornManager = evilThornGroup.GetComponent<EvilThornGroup>();
		CommonBossDifficultSetting();
	}

	/// <summary>
	/// Resets phase state on each enable so a reused boss starts at phase 1. The FSM writes are
	/// skipped while either FSM reference is still null.
	/// </summary>
	void OnEnable()
	{
		currentPhase = 1;
		nextStateLife = 1-phaseLife;
		phase2Timer = 0;
		phase3Timer = 0;
		cleared = false;
		
		if (logicFSM != null && mindFSM != null)
		{
			logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
			mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
			CommonBossDifficultSetting();
		}
	}
	
	void Update()
	{
		base.Update();
		logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
		mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
		
		// cleared makes the bug clear run once per death. Die is only sent while the logic machine
		// is in stand, so it may wait several frames for that state.
		if (enemy.curHp <= 0) {
			if (!cleared) {
				bugManager.ClearBugs();
				cleared = true;
			}
			if (logicFSM.ActiveStateName.Equals("stand")) {
				LogicFSMEvent ("Die");
			}
		}
		
		if(DeadCheck())
			return;
			
		// Phase 2 also ends by time: after phase2MaxTime seconds it moves to phase 3 even if life
		// is still above the threshold.
		if (currentPhase == 2) {
			phase2Timer += Time.deltaTime;
			if (phase2Timer > phase2MaxTime) {
				currentPhase = 3;
				phase3Timer = 0;
				LogicFSMEvent("P2-P3");
				MindFSMEvent("Action");
				return;
			}
		}
		
		// The p1 check state recomputes the threshold from current life and then sends Stand. For
		// example, 0.8 life with phaseLife 0.3 gives a threshold of 0.5.
		if (logicFSM.ActiveStateName.Equals("p1 check")) {
			nextStateLife = (float)enemy.curHp/(float)enemy.MaxHp-phaseLife;
			LogicFSMEvent("Stand");
		}
		
		if (currentPhase == 3) {
			phase3Timer += Time.deltaTime;
			if (phase3Timer > phase3liferecoverInterval) {
				// Heals a percentage of max life, truncated to int: 5 percent of 1000 gives 50
				// every phase3liferecoverInterval seconds.
				enemy.GetHealth((int)(phase3liferecoverPer*enemy.MaxHp/100));
				phase3Timer = 0;
			}
		}
		
		float curLifePer = (float)enemy.curHp/(float)enemy.MaxHp;
		if (curLifePer < nextStateLife) {
			if (currentPhase == 1) {
				currentPhase = 2;
				nextStateLife -= phaseLife;
				phase2Timer = 0;
				
				LogicFSMEvent("P1-P2");
				MindFSMEvent("Action");
				return;
			}
			else if (currentPhase == 2) {
				currentPhase = 3;
				phase3Timer = 0;
				
				LogicFSMEvent("P2-P3");
				MindFSMEvent("Action");
				return;
			}
			else if (currentPhase == 3) {
				nextStateLife = curLifePer-phaseLife;
				return;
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
		if(DoCommonActions())
			return;

		string mindState = mindFSM.ActiveStateName.Trim();
		if (mindState.Equals("thorn"))
		{
			Action_EvilKing(EvilKingAI.EvilKingAction.ThornAttack, false, false, "Action", false, "Wait", null, GetSkill("thorn"));
		}
		else if (mindState.Equals("thorn 2"))
		{
			Action_EvilKing(EvilKingAI.EvilKingAction.ThornAttack2, false, false, "Attacked", true, "Wait", "Attacked", GetSkill("thorn 2"));
		}
		
		else if (mindState.Equals("summon"))
		{
			Action_EvilKing(EvilKingAI.EvilKingAction.Summon, false, false, "Action", false, "NextStep", null, GetSkill("summon"));
		}

		else if (mindState.Equals("sa attack"))
		{
			Action_EvilKing(EvilKingAI.EvilKingAction.SummonSA, false, false, "Attacked", true, "Wait", "Attacked", GetSkill("summon sa"));
		}



	}
	
	public bool Action_EvilKing(EvilKingAI.EvilKingAction action, bool turnToPlayer, bool forceTurn, string successEvent, bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd)
	{
		bool result = false;
		if(!ActionPreProcess(turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent))
			return false;
		
		switch(action)
		{
		case EvilKingAI.EvilKingAction.ThornAttack:
			LogicFSMEvent("MeleeAttack");
			result = true;

			break;
		case EvilKingAI.EvilKingAction.Summon:
			LogicFSMEvent("Summon");
			result = true;
			break;
		case EvilKingAI.EvilKingAction.SummonSA:
			// A difficulty outside Level1 to Level4 spawns nothing in either spawn case, yet
			// result is still set to true.
			switch(GameMain.Instance.gameDifficult)
			{
			case GameDifficult.Level1:
				bugManager.StartInitBugs(1, 0);
				break;
			case GameDifficult.Level2:
				bugManager.StartInitBugs(1, 0);
				break;
			case GameDifficult.Level3:
				bugManager.StartInitBugs(2, 0);
				break;
			case GameDifficult.Level4:
				bugManager.StartInitBugs(2, 0);
				break;
			}
			result = true;
			break;
		case EvilKingAI.EvilKingAction.ThornAttack2:
			switch(GameMain.Instance.gameDifficult)
			{
			case GameDifficult.Level1:
				thornManager.StartInitThorns(3, 0);
				break;
			case GameDifficult.Level2:
				thornManager.StartInitThorns(3, 0);
				break;
			case GameDifficult.Level3:
				thornManager.StartInitThorns(5, 0);
				break;
			case GameDifficult.Level4:
				thornManager.StartInitThorns(5, 0);
				break;
			}
			result = true;
			break;
		}
		

		
		ActionFollowProcess(result, cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);
		return result;
	}
	
	public override bool Defence(AttackProperty attpropety)
	{	
		
		if (CommonDefence(attpropety))
			return true;
		if (currentPhase == 3)
			return true;
		else 
			return false;
	}

}
