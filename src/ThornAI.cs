/*
 * Copies its timing, up/down flags and attack/block switches into a PlayMaker FSM and a child
 * TrapAttackHelper every frame, then restarts the FSM from stop while enabled.
 */
using UnityEngine;

public class ThornAI : InteractObject{
	public float waitTime=0f;
	public float standTime=0f;
	public bool attack=false;
	public bool block;
	public bool up = false;
	public bool down = false;
	TrapAttackHelper attackHepler;
	PlayMakerFSM logicFSM;
	void Awake(){

	}
	
	void Start () {
		attackHepler = GetComponentInChildren<TrapAttackHelper>();
		logicFSM= GetComponent<PlayMakerFSM>();
	}
	
	void Update () {
		logicFSM.FsmVariables.GetFsmFloat("WaitTime").Value=waitTime;
		logicFSM.FsmVariables.GetFsmFloat("StandTime").Value=standTime;
		logicFSM.FsmVariables.GetFsmBool("Up").Value=up;
		logicFSM.FsmVariables.GetFsmBool("Down").Value=down;
		attackHepler.enableAttack = attack;
        attackHepler.enableBlock = block;
		// The sync above runs even when disabled; only the restart is skipped, so a disabled thorn
		// halts at stop.
		if(!enable)
			return;
		if(logicFSM.ActiveStateName=="stop"){
			logicFSM.SendEvent("NextStep");
		}

	}
}
