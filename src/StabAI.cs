/*
 * Runs a shooter trap through its PlayMaker FSM: each frame it faces the object by direction,
 * copies its enable flag into the FSM's Stop variable and waitTime into WaitTime, and sends Launch
 * whenever the FSM rests in stop; Shoot spawns an arrow on the x axis.
 */
using UnityEngine;

public class StabAI : InteractObject,Shooter{
	public float waitTime=0f;
	float arrowAttackAngle;
	public int direction;
	public GameObject Arrow;
	PlayMakerFSM logicFSM;
	void Awake(){

	}
	
	void Start () {
		logicFSM= GetComponent<PlayMakerFSM>();
	}
	void Update () {
		
		if(direction>0){
			// A positive direction turns the object 180 degrees about Y to mirror it, while zero
			// or negative leaves it unrotated.
			transform.localRotation = Quaternion.Euler(0f,180f,0f);
		}else{
			transform.localRotation = Quaternion.Euler(0f,0f,0f);
		}
		
		if(!enable){
			logicFSM.FsmVariables.GetFsmBool("Stop").Value =true;
			return;
		}else{
			logicFSM.FsmVariables.GetFsmBool("Stop").Value =false;
		}
		logicFSM.FsmVariables.GetFsmFloat("WaitTime").Value=waitTime;
		if(logicFSM.ActiveStateName=="stop"){
			logicFSM.SendEvent("Launch");
		}
		
	}
	public void SetType(int type){

	}
	public void Shoot(){
        GameObject go = Instantiate(Arrow, transform.position, Quaternion.identity) as GameObject;

        go.GetComponentInChildren<Arrow>().direction = new Vector3(direction, 0, 0);
        go.GetComponentInChildren<Arrow>().angle = 0f;
        go.GetComponentInChildren<AttackProperty>().father = gameObject;
        if (direction < 0)
            go.GetComponentInChildren<Arrow>().ArrowInit(1);
        else
            go.GetComponentInChildren<Arrow>().ArrowInit(2);
	}
	public void ScatteringShot(){

	}
}
