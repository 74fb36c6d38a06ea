/*
 * Marks a hit on the owner's LogicFSM. When a collider tagged Player enters while the player's
 * canAttacked is true, the FSM's AttackHit bool is set to true.
 */
using UnityEngine;
using EasyMotion2D;

public class AttackHitHelper : MonoBehaviour {

	public GameObject father;
	private PlayMakerFSM logicFSM = null;
	// Use this for initialization
	void Awake () {
	
	}
	
	void Start () {
		foreach(PlayMakerFSM fsm in father.GetComponents<PlayMakerFSM>()){
			if(fsm.FsmName.Equals("LogicFSM")){
				logicFSM = fsm;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "Player" && GameMain.Instance.player.gameObject.GetComponent<PlatformerController>().canAttacked){
			logicFSM.FsmVariables.GetFsmBool("AttackHit").Value = true;
		}
	}
}
