/*
 * Runs a shooter trap through its PlayMaker FSM: each frame it turns the object by direction,
 * writes its enable flag into the FSM's Stop variable and waitTime into WaitTime, and sends Launch
 * whenever the FSM rests in stop; Shoot spawns an arrow moving along x.
 */
using UnityEngine;

public class Stab2AI : InteractObject,Shooter{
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
			transform.localRotation = Quaternion.Euler(0f,0f,0f);

		}else{
			transform.localRotation = Quaternion.Euler(0f,0f,180f);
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
		GameObject go = Instantiate(Arrow,transform.position,Quaternion.identity) as GameObject;
		
		go.GetComponentInChildren<Arrow>().direction = new Vector3(direction,0,0);
		go.GetComponentInChildren<Arrow>().angle = 90f;
		go.GetComponentInChildren<AttackProperty>().father = gameObject;
		// A negative direction selects init mode 3, and anything else, zero included, selects mode
		// 1.
		if(direction<0)
            go.GetComponentInChildren<Arrow>().ArrowInit(3);
		else
			go.GetComponentInChildren<Arrow>().ArrowInit(1);
	}
	public void ScatteringShot(){
		
	}
}
