/*
 * Runs an airborne enemy whose attacks come in two steps. A mind FSM state attack1 to attack3
 * sends the matching logic FSM event. While the logic FSM then sits in the matching attackNPre
 * state, DoAction spawns that attack's wave prefab once. The wave flag holds spawning to a single
 * wave until the logic FSM is seen in stand again. Update follows the base EnemyAI order: base
 * update, death check, stop running within range3, range check, then dispatch.
 */
using UnityEngine;

public class GMJKAirAI : EnemyAI {
	public enum GhostKillerAction {
		Attack1,
		Attack2,
		Attack3,
		Attack1Pre,
		Attack2Pre,
		Attack3Pre,
		Wait,
	}

	public GameObject wave1Prefeb;
	public GameObject wave1Points;
	public GameObject wave2Prefeb;
	public GameObject wave2Points;
	public GameObject wave3Prefeb;
	public GameObject wave3Points;

	/// <summary>
	/// Set when a wave spawns and cleared only when the logic FSM is in stand. DoAction re-runs the
	/// pre state every frame, so this flag gives one wave per attack.
	/// </summary>
	private bool wave;
	
	// Update is called once per frame
	void Update () {
		base.Update();
		if (DeadCheck())
			return;
		
		StopRunToAttack(range3, meleeAttackAngle);
		CommonRangeCheck();
		DoAction();
	}

	private void DoAction() {
		if (DoCommonActions())
			return;
		string mindFSMState = mindFSM.ActiveStateName.Trim();
		string logicFSMState = logicFSM.ActiveStateName.Trim();
		// While the logic FSM waits, nothing is dispatched and wave is not reset.
		if (logicFSMState.Equals("wait"))
				return;
		// Logic pre states are checked before mind states, so a pending wave spawn comes before
		// starting a new attack.
		if (logicFSMState.Equals("attack1Pre")) {
			Action_GhostKiller(GhostKillerAction.Attack1Pre, true, true, "Action", false, "Wait", null, GetSkill("attack"));
		} else if (logicFSMState.Equals("attack2Pre")) {
			Action_GhostKiller(GhostKillerAction.Attack2Pre, true, true, "Action", false, "Wait", null, GetSkill("attack"));
		} else if (logicFSMState.Equals("attack3Pre")) {
			Action_GhostKiller(GhostKillerAction.Attack3Pre, true, true, "Action", false, "Wait", null, GetSkill("attack"));
		} else if (mindFSMState.Equals("attack1")) {
			Action_GhostKiller(GhostKillerAction.Attack1, true, true, "Action", false, "Wait", null, GetSkill("attack"));
		} else if (mindFSMState.Equals("attack2")) {
			Action_GhostKiller(GhostKillerAction.Attack2, true, true, "Action", false, "Wait", null, GetSkill("attack"));
		} else if (mindFSMState.Equals("attack3")) {
			Action_GhostKiller(GhostKillerAction.Attack3, true, true, "Action", false, "Wait", null, GetSkill("attack"));
		} else if (mindFSMState.Equals("wait")) {
			Action_GhostKiller(GhostKillerAction.Wait, true, true, "Action", false, "Wait", null, null);
		} 
		if (logicFSMState.Equals("stand"))
			wave = false;
	}
	
	public bool Action_GhostKiller(GhostKillerAction action, bool turnToPlayer, bool forceTurn, string successEvent, 
		bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd) {
		bool actionDetermined = false;
		ActionPreProcess(turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent);
		switch (action) {
		// Attack1Pre spawns wave3Prefeb at its fixed point. Attack2Pre first moves wave1Points to
		// the player's height minus 0.23. Attack3Pre moves wave2Points to the player's x and takes
		// its y from wave1Points.
		case GhostKillerAction.Attack1Pre:
			if (!wave) {
				GameObject go = (GameObject)Instantiate(wave3Prefeb, wave3Points.transform.position, transform.rotation);
				// Points the wave's AttackProperty back at this enemy as its father.
				go.GetComponentInChildren<AttackProperty>().father = gameObject;
				wave = true;
				actionDetermined = true;
			}
			break;
		case GhostKillerAction.Attack2Pre:
			if (!wave) {
				wave1Points.transform.position = new Vector3(wave1Points.transform.position.x, DataManager.Instance.player.playerObject.transform.position.y - 0.23f, wave1Points.transform.position.z);
				GameObject go = (GameObject)Instantiate(wave1Prefeb, wave1Points.transform.position, transform.rotation);
				go.GetComponentInChildren<AttackProperty>().father = gameObject;
				wave = true;
				actionDetermined = true;
			}
			break;
		case GhostKillerAction.Attack3Pre:
			if (!wave) {
				wave2Points.transform.position = new Vector3(DataManager.Instance.player.playerObject.transform.position.x, wave1Points.transform.position.y, wave2Points.transform.position.z);
				GameObject go = (GameObject)Instantiate(wave2Prefeb, wave2Points.transform.position, transform.rotation);
				go.GetComponentInChildren<AttackProperty>().father = gameObject;
				wave = true;
				actionDetermined = true;
			}
			break;
		case GhostKillerAction.Attack1:
			LogicFSMEvent("Attack1");
			actionDetermined = true;
			break;
		case GhostKillerAction.Attack2:
			LogicFSMEvent("Attack2");
			actionDetermined = true;
			break;
		case GhostKillerAction.Attack3:
			LogicFSMEvent("Attack3");
			actionDetermined = true;
			break;
		case GhostKillerAction.Wait:
			LogicFSMEvent("Wait");
			actionDetermined = true;
			break;
		}
		ActionFollowProcess(actionDetermined, cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);
		return actionDetermined;
	}

	public override bool Defence(AttackProperty attpropety) {
			return CommonDefence(attpropety);
	}
}
